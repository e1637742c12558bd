/// <summary>
/// Color correction choice between a simple and an advanced mode.
/// </summary>
public enum ColorCorrectionMode  {
	Simple = 0,
	Advanced = 1
}
