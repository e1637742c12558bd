/// <summary>
/// Depth-of-field quality choice: background only as 1, or background and foreground as 2.
/// </summary>
public enum Dof34QualitySetting  {
	OnlyBackground = 1,
	BackgroundAndForeground = 2
}
