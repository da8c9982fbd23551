/*
 * On click, erases all PlayerPrefs data and then reloads the current scene.
 */
using UnityEngine;

public class DeleteSave : MonoBehaviour {

	void Clicked()
	{
		PlayerPrefs.DeleteAll();
		ApplicationManager.instance.ChangeScene (Application.loadedLevelName);
	}
}
