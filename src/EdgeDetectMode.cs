/// <summary>
/// Edge detection line choice, thin as 0 or thick as 1.
/// </summary>
public enum EdgeDetectMode  {
	Thin = 0,
	Thick = 1
}
