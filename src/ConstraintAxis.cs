/// <summary>
/// Single axis selector, with X, Y and Z as 0 to 2.
/// </summary>
public enum ConstraintAxis  {
	X = 0,
	Y = 1,
	Z = 2
}
