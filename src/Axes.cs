/// <summary>
/// Mouse axis selection: both axes, horizontal only or vertical only.
/// </summary>
public enum Axes  {
	MouseXandY = 0,
	MouseX = 1,
	MouseY = 2
}
