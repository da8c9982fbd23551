/// <summary>
/// Nine screen anchor points in a three-by-three grid, used by SnapToBorder.
/// </summary>
public enum CameraBorders {
	TOP_LEFT,
	TOP_CENTER,
	TOP_RIGHT,
	MID_LEFT,
	MID_CENTER,
	MID_RIGHT,
	BOT_LEFT,
	BOT_CENTER,
	BOT_RIGHT
}
