/// <summary>
/// PreviewLevelWindow lights award glows only for the last three values.
/// </summary>
public enum LevelMapStatus {

	LOCKED,						//bloqueado
	UNLOCKED,					//desbloqueado
	COMPLETED,
	COMPLETED_WITH_BOMBS,		// only bombs conseguidos
	COMPLETED_WITH_STEPS,		// only steps conseguidos
	COMPLETED_ALL				// steps y bombs
}
