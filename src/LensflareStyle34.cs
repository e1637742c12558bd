/// <summary>
/// Lens flare style: ghosting, anamorphic, or both combined, as 0 to 2.
/// </summary>
public enum LensflareStyle34  {
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2
}
