/// <summary>
/// Game states. GAMEPLAY is an alias that shares SETUP_MODE's value.
/// </summary>
public enum GameStatus {

	SETUP_MODE,
	EXPLODING,
	EDITOR,
	RESTARTING,
	GAMEPLAY = SETUP_MODE
}
