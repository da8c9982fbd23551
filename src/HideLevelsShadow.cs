/*
 * Places the fog-of-war shadow over the map and caps the camera's right-hand limit according to
 * how far the player has progressed. It also unlocks the first locked level of the newest
 * reachable sector. It reads the static completion counters that LevelMap.ChangeStatus increments
 * during each level's Awake, so it only sees real totals if those level Awakes have already run.
 */
using UnityEngine;

public class HideLevelsShadow : MonoBehaviour {
    public float[] positions;

    public LevelMap sector1Unlock;
    public LevelMap sector2Unlock;
    public LevelMap sector3Unlock;
    public LevelMap sector4Unlock;

	void Awake () {
        // The sectors are tested from the highest down, so only the furthest one with 20 or more
        // completed levels applies. For example, 25 in sector 1 and 20 in sector 0 selects
        // position 2 and limit 19.5.
        if (LevelMap.sector3LevelsCompleted >= 20)
        {
            AdjustPosition(4);
            Camera.main.GetComponent<MapCamera>().SetXLimits(37.8f);

            // Only a LOCKED entry level is unlocked, so a level that is already unlocked or
            // completed keeps its status.
            if (sector4Unlock.status == LevelMapStatus.LOCKED)
            {
                sector4Unlock.ChangeStatus(LevelMapStatus.UNLOCKED);
            }
            
        }
        else if (LevelMap.sector2LevelsCompleted >= 20)
        {
            AdjustPosition(3);
            Camera.main.GetComponent<MapCamera>().SetXLimits(27.9f);

            if (sector3Unlock.status == LevelMapStatus.LOCKED)
            {
                sector3Unlock.ChangeStatus(LevelMapStatus.UNLOCKED);
            }

        }
        else if (LevelMap.sector1LevelsCompleted >= 20)
        {
            AdjustPosition(2);
           Camera.main.GetComponent<MapCamera>().SetXLimits(19.5f);

           if (sector2Unlock.status == LevelMapStatus.LOCKED)
           {
               sector2Unlock.ChangeStatus(LevelMapStatus.UNLOCKED);
           }

        }
        else if (LevelMap.sector0LevelsCompleted >= 20)
        {
            AdjustPosition(1);
            Camera.main.GetComponent<MapCamera>().SetXLimits(12.3f);
            
            if (sector1Unlock.status == LevelMapStatus.LOCKED)
            {
                sector1Unlock.ChangeStatus(LevelMapStatus.UNLOCKED);
            }

        }
        else
        {
            AdjustPosition(0);
            Camera.main.GetComponent<MapCamera>().SetXLimits(6.6f);
        }

       
	}

    /// <summary>
    /// Indices 0 to 3 index into positions, so that array needs at least four entries; 4 or higher
    /// removes the shadow object entirely.
    /// </summary>
    void AdjustPosition( int pos)
    {
        if (pos < 4)
        {
            Vector3 v = transform.position;
            v.x = positions[pos];
            transform.position = v;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
