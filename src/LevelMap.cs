/*
 * Each level node on the world map works out its state from saved progress in Awake and shows it
 * through crystals and award rings. A completed node unlocks its same-sector neighbours through
 * its connections. Completion and award tallies are kept in static counters that HideLevelsShadow
 * reads and OnDestroy resets. A first click on an open level centres the camera and opens the
 * preview, and a second click on the same node while its preview is showing loads the level.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMap : MonoBehaviour {

    public int sector;
    public int level;
    public LevelMapStatus status;
    public List<LevelToLevelConnection> connections;

    /// <summary>
    /// Count levels earning the bomb or step award across sectors 0 to 3; both are zeroed in
    /// OnDestroy.
    /// </summary>
    public static int allBombsAward;
    public static int allStepsAward;

    /// <summary>
    /// Incremented by ChangeStatus for every completed level, indexed by sector.
    /// </summary>
    public static int sector0LevelsCompleted;
    public static int sector1LevelsCompleted;
    public static int sector2LevelsCompleted;
    public static int sector3LevelsCompleted;

    public GameObject lockedCrystal;
    public GameObject unlockedCrystal;
    public GameObject completedCrystal;
    public GameObject bombsRing;
    public GameObject stepsRing;

    /// <summary>
    /// The value −1 means the "LastLevelPlayed" save has not been parsed yet.
    /// </summary>
    public static int lastLevelPlayedS = -1;
    public static int lastLevelPlayedL = -1;

    protected virtual void Awake()
    {
        // The save key has the form "S{sector}L{level}", and its value is "bombs,steps" from the
        // best run.
        if (PlayerPrefs.HasKey("S" + sector + "L" + level))
        {
            status = LevelMapStatus.COMPLETED;

            string[] values = PlayerPrefs.GetString("S" + sector + "L" + level, "0,0").Split(',');

            // A saved count at or under the level's best earns the award. For example, a save of
            // "3,12" against best bombs 3 and best steps 10 gives COMPLETED_WITH_BOMBS only.
            if (int.Parse(values[0]) <= LevelsList.GetLevel(sector, level).bestBombs)
            {
                status = LevelMapStatus.COMPLETED_WITH_BOMBS;
            }

            if (int.Parse(values[1]) <= LevelsList.GetLevel(sector, level).bestSteps)
            {
                if (status == LevelMapStatus.COMPLETED_WITH_BOMBS)
                {
                    status = LevelMapStatus.COMPLETED_ALL;
                }
                else
                {
                    status = LevelMapStatus.COMPLETED_WITH_STEPS;
                }
            }
        }
        else if (level == 0 && sector == 0)
        {
            status = LevelMapStatus.UNLOCKED;
        }
        else if (status != LevelMapStatus.UNLOCKED)
        {
            status = LevelMapStatus.LOCKED;
        }

        if (status == LevelMapStatus.COMPLETED || status == LevelMapStatus.COMPLETED_ALL || status == LevelMapStatus.COMPLETED_WITH_BOMBS || status == LevelMapStatus.COMPLETED_WITH_STEPS)
        {
            // Only neighbours in the same sector are unlocked here; a neighbour in another sector
            // stays locked.
            foreach (LevelToLevelConnection connection in connections)
            {
                if (connection.GetOtherConnection(this).status == LevelMapStatus.LOCKED && connection.GetOtherConnection(this).sector == sector)
                {
                    connection.GetOtherConnection(this).ChangeStatus(LevelMapStatus.UNLOCKED);
                }
            }
        }

        // This call always runs, even for LOCKED or UNLOCKED, so the crystals match the final
        // status and a completed level adds to its sector counter.
        ChangeStatus(status);

        // The first node to wake parses the save into the statics, and every later node reuses
        // them.
        if (lastLevelPlayedL == -1 && lastLevelPlayedS == -1)
        {
            string[] lastPlayed = PlayerPrefs.GetString("LastLevelPlayed", "0,0").Split(',');
            lastLevelPlayedS = int.Parse(lastPlayed[0]);
            lastLevelPlayedL = int.Parse(lastPlayed[1]);
        }

        // The node matching the last played level snaps the camera to itself.
        if (lastLevelPlayedS == sector && lastLevelPlayedL == level)
        {
            Camera.main.GetComponent<MapCamera>().TeleportTo(this.transform.position);
        }

        // Nodes outside sectors 0 to 3 skip the award counting.
        if (sector < 0 || sector > 3)
        {
            return;
        }

        // Once the flag is saved, no counting or event happens on later loads.
        if (!PlayerPrefs.HasKey("AllBombsAwards"))
        {
            if (status == LevelMapStatus.COMPLETED_WITH_BOMBS || status == LevelMapStatus.COMPLETED_ALL)
            {
                allBombsAward++;
            }

            // When the 80th award is counted, the flag is saved immediately and a design event is
            // sent a single time.
            if (allBombsAward >= 80)
            {
                PlayerPrefs.SetInt("AllBombsAwards", 1);
                PlayerPrefs.Save();
                GA.API.Design.NewEvent("AllBombsAwardsAchieved");
            }
        }

        if (!PlayerPrefs.HasKey("AllStepsAwards"))
        {
            if (status == LevelMapStatus.COMPLETED_WITH_STEPS || status == LevelMapStatus.COMPLETED_ALL)
            {
                allStepsAward++;
            }

            if (allStepsAward >= 80)
            {
                PlayerPrefs.SetInt("AllStepsAwards", 1);
                PlayerPrefs.Save();
                GA.API.Design.NewEvent("AllStepsAwardsAchieved");
            }
        }
    }

    /// <summary>
    /// Every node's OnDestroy zeroes the shared counters, so the next map load counts from scratch
    /// rather than on top of old totals.
    /// </summary>
    void OnDestroy()
    {
        sector0LevelsCompleted = 0;
        sector1LevelsCompleted = 0;
        sector2LevelsCompleted = 0;
        sector3LevelsCompleted = 0;
        allBombsAward = 0;
        allStepsAward = 0;
    }

    /// <summary>
    /// Each crystal case activates one crystal and hides the other two. Rings are only switched on
    /// here, never off.
    /// </summary>
    public virtual void ChangeStatus(LevelMapStatus status)
    {
        this.status = status;

        switch (status)
        {
            case LevelMapStatus.LOCKED:
                lockedCrystal.SetActive(true);
                unlockedCrystal.SetActive(false);
                completedCrystal.SetActive(false);
                break;

            case LevelMapStatus.UNLOCKED:
                unlockedCrystal.SetActive(true);
                lockedCrystal.SetActive(false);
                completedCrystal.SetActive(false);
                break;

            case LevelMapStatus.COMPLETED:
                completedCrystal.SetActive(true);
                lockedCrystal.SetActive(false);
                unlockedCrystal.SetActive(false);
                break;

            case LevelMapStatus.COMPLETED_WITH_BOMBS:
                completedCrystal.SetActive(true);
                lockedCrystal.SetActive(false);
                unlockedCrystal.SetActive(false);
                bombsRing.SetActive(true);
                break;

            case LevelMapStatus.COMPLETED_WITH_STEPS:
                completedCrystal.SetActive(true);
                lockedCrystal.SetActive(false);
                unlockedCrystal.SetActive(false);
                stepsRing.SetActive(true);
                break;

            case LevelMapStatus.COMPLETED_ALL:
                completedCrystal.SetActive(true);
                lockedCrystal.SetActive(false);
                unlockedCrystal.SetActive(false);
                bombsRing.SetActive(true);
                stepsRing.SetActive(true);
                break;
        }

        // Every call with a completed status adds one, so calling this twice for the same level
        // counts it twice.
        if (status != LevelMapStatus.LOCKED && status != LevelMapStatus.UNLOCKED)
        {
            switch (sector)
            {
                case 0:
                    sector0LevelsCompleted++;
                    break;
                case 1:
                    sector1LevelsCompleted++;
                    break;
                case 2:
                    sector2LevelsCompleted++;
                    break;
                case 3:
                    sector3LevelsCompleted++;
                    break;
            }
        }
    }

    /// <summary>
    /// A locked node only closes an open preview.
    /// </summary>
    public virtual void Clicked()
    {
        if (status != LevelMapStatus.LOCKED)
        {
            if (PreviewLevelWindow.instance.isShowing && PreviewLevelWindow.instance.levelMap == this)
            {
                GameManager.sector = sector;
                GameManager.levelToLoad = level;
                AudioManager.instance.ReproduceSound(MenuSounds.EnterLevel);

                // Sector 4 loads its own scene; every other sector loads the shared play scene
                // with GameManager.sector and levelToLoad set.
                if (sector == 4)
                {
                    ApplicationManager.instance.ChangeScene("FinalLevel");
                }
                else
                {
                    ApplicationManager.instance.ChangeScene("PlayScene");
                }
            }
            else
            {
                Camera.main.GetComponent<MapCamera>().MoveTo(this.transform.position);
                PreviewLevelWindow.instance.Show(this);
                AudioManager.instance.ReproduceSound(MenuSounds.ButtonPressed);
            }
        }
        else
        {
            if (PreviewLevelWindow.instance.isShowing)
            {
                PreviewLevelWindow.instance.Hide();
                AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
            }
        }
    }

    /// <summary>
    /// Returns the stored layout string for this node's sector and level.
    /// </summary>
    public string GetLevelInfo()
    {
        return LevelsList.GetLevel(sector, level).levelStructure;
    }
}
