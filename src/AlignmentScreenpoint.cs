/// <summary>
/// Anchor choices for SteeringWheel.UpdateSettings, which places the eight edge and corner names;
/// any other value anchors at (0, 0).
/// </summary>
public enum AlignmentScreenpoint {
	TopLeft,
	TopMiddle,
	TopRight,
	LeftMiddle,
	JustSeeing,
	RightMiddle,
	IfAnyones,
	BottomLeft,
	PayingAttention,
	BottomMiddle,
	OrOnlyCopyPasting,
	BottomRight
}
