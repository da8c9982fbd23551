/// <summary>
/// The kinds of grid cell. EMPTY is an alias that shares NORMAL's value.
/// </summary>
public enum CellTypes {
	NORMAL,
	VIRUS,
	HOLE,
	BLOCKED,
	BOMB,
	FINALBOSS,
	EMPTY = NORMAL
};
