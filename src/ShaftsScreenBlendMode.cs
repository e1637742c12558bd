/// <summary>
/// Sun shaft blending choice, screen blending as 0 or additive as 1.
/// </summary>
public enum ShaftsScreenBlendMode  {
	Screen = 0,
	Add = 1
}
