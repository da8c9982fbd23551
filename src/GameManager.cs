/*
 * Prepares a level scene. Awake publishes this instance, resets the game status to setup mode and
 * applies the current sector's materials. Start records the sector and level as the last one
 * played, both in LevelMap and in PlayerPrefs. Completion scores persist per level in PlayerPrefs
 * as "bombs,steps", under a key such as "S1L3" for sector 1, level 3. Save keeps the lower of each
 * value and reports the run as design events.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int levelToLoad;
    public static GameManager instance;
    public static InputManager inputManager;
    public static PlayLevel level;
    public static LevelEditor levelEditor;

    public GameObject scanner;
    public GameObject openPause;
    public GameObject bombFingerExplosion;
    public GameObject clearStage;
    public GameObject background;
	public GameObject backgroundPillar;
    public Cell cellPrefab;
    public Virus virusPrefab;
    public Bomb bombPrefab;
	
	public static GameStatus currentGameStatus;

	/// <summary>
	/// Static, so it survives scene loads. Values 0 to 3 index the material arrays directly, and 4
	/// borrows sector 0's materials.
	/// </summary>
	public static int sector = 0;
	
	public Material[] cellsMaterials;
	public Material[] forbiddenCellsMaterials;
	public Material[] backgroundMaterial;
	public Material[] backgroundPillarsMaterial;
	
    void Awake()
    {
        instance = this;
        currentGameStatus = GameStatus.SETUP_MODE;
		if(sector == 4)
		{
			// The material is assigned on the prefab rather than on instances, so cells
			// instantiated afterwards take on the sector's look.
			cellPrefab.renderer.sharedMaterial = cellsMaterials[0];
			background.renderer.sharedMaterial = backgroundMaterial[0];
			backgroundPillar.renderer.sharedMaterial = backgroundPillarsMaterial[0];
		}
		else
		{
			cellPrefab.renderer.sharedMaterial = cellsMaterials[sector];
			background.renderer.sharedMaterial = backgroundMaterial[sector];
			backgroundPillar.renderer.sharedMaterial = backgroundPillarsMaterial[sector];
		}
    }
	
	void Start()
	{
		LevelMap.lastLevelPlayedS = sector;
		LevelMap.lastLevelPlayedL = levelToLoad;
		PlayerPrefs.SetString("LastLevelPlayed",  sector + "," + levelToLoad);
		PlayerPrefs.Save();
	}
	
	void GenerateLevel()
    {

    }
	
	public string Load()
	{
		if(PlayerPrefs.HasKey("S" + sector + "L" + levelToLoad))
		{
			return PlayerPrefs.GetString("S" + sector + "L" + levelToLoad, "0,0");
		}
		
		// Callers that split this result should check hasCompletedTheLevelBefore first. "Error"
		// contains no comma, so reading element [1] after Split would throw.
		return "Error";
	}
	
	public bool hasCompletedTheLevelBefore()
	{
		return PlayerPrefs.HasKey("S" + sector + "L" + levelToLoad);
	}
	
	public void Save(int bombCount, int steps)
	{
		if(PlayerPrefs.HasKey("S" + sector + "L" + levelToLoad))
		{
			bool changed = false;
			
			string[] previousScore = Load().Split(new char[]{','});
			
			// Each value is replaced only if it is strictly lower, independently of the other. For
			// example, stored "5,9" with Save(4, 10) becomes "4,9", while Save(5, 9) writes
			// nothing.
			if(bombCount < int.Parse(previousScore[0]))
			{
				previousScore[0] = "" + bombCount;
				changed = true;
			}
			
			if(steps < int.Parse(previousScore[1]))
			{
				previousScore[1] = "" + steps;
				changed = true;
			}
			
			if(changed)
			{
				PlayerPrefs.SetString("S" + sector + "L" + levelToLoad,  previousScore[0] + "," + previousScore[1]);
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetString("S" + sector + "L" + levelToLoad,  bombCount + "," + steps);
			PlayerPrefs.Save();
		}
		
		//Level analyst
		GA.API.Design.NewEvent("Level_S"+sector+"L"+levelToLoad+"_Completed-Bombs", bombCount);
		// These events run after either branch, so every completion is reported even when no best
		// is set. The time is in seconds since the scene loaded.
		GA.API.Design.NewEvent("Level_S"+sector+"L"+levelToLoad+"_Completed-Steps", steps);
		GA.API.Design.NewEvent("Level_S"+sector+"L"+levelToLoad+"_Completed-Time",  Time.timeSinceLevelLoad);
	}
}
