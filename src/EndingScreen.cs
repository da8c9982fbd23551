/*
 * Plays the fanfare and sets up the ending screen from saved preferences. Each ring shows only
 * when its PlayerPrefs key exists, whatever value is stored. The unlocked prize and unique id
 * appear only when both keys exist; otherwise the locked prize shows instead.
 */
using UnityEngine;

public class EndingScreen : MonoBehaviour {
    public GameObject bombsRing;
    public GameObject stepsRing;
    public GameObject lockedPrize;
    public GameObject unlockedPrize;
    public GameObject unqiueId;
	
	void Start () {
		AudioManager.instance.ReproduceSound(GameSounds.Fanfare);

        // Init items for displaying
        if (PlayerPrefs.HasKey("AllBombsAwards"))
        {
            bombsRing.SetActive(true);
        }
        else
        {
            bombsRing.SetActive(false);
        }

        if (PlayerPrefs.HasKey("AllStepsAwards"))
        {
            stepsRing.SetActive(true);
        }
        else
        {
            stepsRing.SetActive(false);
        }

        if (PlayerPrefs.HasKey("AllBombsAwards") && PlayerPrefs.HasKey("AllStepsAwards"))
        {
            unlockedPrize.SetActive(true);
            lockedPrize.SetActive(false);
            unqiueId.SetActive(true);
        }
        else
        {
            unlockedPrize.SetActive(false);
            lockedPrize.SetActive(true);
            unqiueId.SetActive(false);
        }
	}
}
