/// <summary>
/// Depth-of-field resolution levels, with High as 2, Medium as 3 and Low as 4.
/// </summary>
public enum DofResolution  {
	High = 2,
	Medium = 3,
	Low = 4
}
