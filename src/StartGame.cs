/*
 * A tap-to-begin button that plays its intro animation unless the store window is open. When the
 * animation ends, it loads the map, or the tutorial if it was never completed.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	
	public GameObject windowStore;

	void Clicked()
	{
		if (!windowStore.activeSelf) {
			GetComponent<Animator>().Play("TapToBeginIntro");
			collider.enabled = false;
			
			AudioManager.instance.ReproduceSound (MenuSounds.TapToBegin);
		}
	}

	void AnimEnded()
	{
		if (PlayerPrefs.HasKey ("TutorialCompleted")) {
			ApplicationManager.instance.ChangeScene("MapScene");
		} else {
			ApplicationManager.instance.ChangeScene("TutorialLevel");
		}
	}
}
