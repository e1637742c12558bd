/// <summary>
/// Sun shaft resolution choices, low, normal or high, as 0 to 2.
/// </summary>
public enum SunShaftsResolution  {
	Low = 0,
	Normal = 1,
	High = 2
}
