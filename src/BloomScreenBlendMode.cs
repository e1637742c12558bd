/// <summary>
/// Bloom blending choice, screen blending as 0 or additive blending as 1.
/// </summary>
public enum BloomScreenBlendMode  {
	Screen = 0,
	Add = 1
}
