/// <summary>
/// Tweak mode choice, basic as 0 or complex as 1.
/// </summary>
public enum TweakMode34  {
	Basic = 0,
	Complex = 1
}
