/*
 * A map node whose visual is a particle effect rather than crystals. It skips all save-based
 * setup, and once its preview is open, a second click on it does nothing.
 */
using UnityEngine;

public class PortalLevelMap : LevelMap {
    public GameObject particleSystem;
    

    /// <summary>
    /// The empty Awake skips the base class entirely: no save lookup, no counters and no camera
    /// placement. The status stays as set in the scene until ChangeStatus is called.
    /// </summary>
    protected override void Awake()
    {

    }

    /// <summary>
    /// Only LOCKED and UNLOCKED toggle the particles; completed statuses are stored without
    /// changing any visuals or counters.
    /// </summary>
    public override void ChangeStatus(LevelMapStatus status)
    {
        this.status = status;

        switch (status)
        {

            case LevelMapStatus.LOCKED:
               particleSystem.gameObject.SetActive(false);
                break;

            case LevelMapStatus.UNLOCKED:
                particleSystem.gameObject.SetActive(true);
                break;

        }
    }

    public override void Clicked()
    {
        if (status != LevelMapStatus.LOCKED)
        {
            // Clicking again while this node's own preview is showing does nothing.
            if (PreviewLevelWindow.instance.isShowing && PreviewLevelWindow.instance.levelMap == this)
            {
                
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
}
