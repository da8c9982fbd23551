/*
 * A map node for the tutorial that always counts as fully completed. It replaces the base load,
 * status and click handling so that it never reads level saves or touches the shared counters, and
 * it loads the tutorial scene as sector 0, level −1.
 */
using UnityEngine;

public class LevelMapTutorial : LevelMap {

    /// <summary>
    /// It does not call base.Awake, so there is no save lookup, no unlocking of neighbours and no
    /// award counting.
    /// </summary>
    protected override void Awake()
    {
        this.status = LevelMapStatus.COMPLETED_ALL;

        // Centres on the tutorial when it was the last level played (sector 0, level -1); if no
        // level has read the saved value yet (sector still -1), the save itself is checked.
        if (lastLevelPlayedL == -1 && lastLevelPlayedS == 0 || lastLevelPlayedS == -1 && PlayerPrefs.GetString("LastLevelPlayed", "0,0") == "0,-1")
        {
            Camera.main.GetComponent<MapCamera>().TeleportTo(this.transform.position);
        }


    }
    /// <summary>
    /// This matches the base click flow, but a confirmed click always loads "TutorialLevel".
    /// </summary>
    public override void Clicked()
    {
        if (status != LevelMapStatus.LOCKED)
        {
            if (PreviewLevelWindow.instance.isShowing && PreviewLevelWindow.instance.levelMap == this)
            {
                GameManager.sector = 0;
                GameManager.levelToLoad = -1;
                AudioManager.instance.ReproduceSound(MenuSounds.EnterLevel);
                ApplicationManager.instance.ChangeScene("TutorialLevel");
                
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
    /// The argument is ignored, so a neighbour trying to unlock this node leaves it COMPLETED_ALL;
    /// no crystals are toggled and no sector counter changes.
    /// </summary>
    public override void ChangeStatus(LevelMapStatus status)
    {
        this.status = LevelMapStatus.COMPLETED_ALL;
    }
}
