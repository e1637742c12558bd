/// <summary>
/// Touch quadrant around the wheel pivot; None means no previous quadrant is recorded.
/// </summary>
enum TouchRegion {
	TopLeft, TopRight, BottomLeft, BottomRight, None
}
