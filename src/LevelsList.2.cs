using UnityEngine;

/// <summary>
/// Helper class for levels.
/// </summary>
public class LevelsList {
	/// <summary>
	/// Sector 0 is the tutorial. An unknown sector falls back to the first level of sector one.
	/// </summary>
	public static Level GetLevel(int sector, int index) {
		switch (sector)
		{
            case 0:
                return TutorialLevels.Instance().GetLevel(index);
		    case 1:
			    return SectorOneLevels.Instance().GetLevel(index);
            case 2:
                return SectorTwoLevels.Instance().GetLevel(index);
            case 3:
                return SectorThreeLevels.Instance().GetLevel(index);
            case 4:
                return SectorFourLevels.Instance().GetLevel(index);
		    default:
			    return SectorOneLevels.Instance().GetLevel(0);
		}
	}
	
	public static Level GetLevel() {
		return GetLevel(GameManager.sector, GameManager.levelToLoad);
	}
}
