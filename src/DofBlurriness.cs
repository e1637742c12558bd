/// <summary>
/// Depth-of-field blur levels with the non-consecutive values 1, 2 and 4.
/// </summary>
public enum DofBlurriness  {
	Low = 1,
	High = 2,
	VeryHigh = 4
}
