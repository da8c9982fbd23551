using UnityEngine;

/// <summary>
/// Helper class for levels.
/// </summary>
public partial class LevelsList {
	public static Level GetLevel() {
		return GetLevel(GameManager.sector, GameManager.levelToLoad);
	}
}
