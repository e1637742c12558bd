/// <summary>
/// Turn direction set by SteeringWheel gestures; None leaves the wheel angle unchanged.
/// </summary>
enum SteeringDir {Left, Right, None}
