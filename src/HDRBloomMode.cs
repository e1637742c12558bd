/// <summary>
/// Bloom HDR setting: automatic, forced on or forced off, as 0 to 2.
/// </summary>
public enum HDRBloomMode  {
	Auto = 0,
	On = 1,
	Off = 2
}
