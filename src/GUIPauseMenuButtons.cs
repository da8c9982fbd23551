/*
 * Drives the pause menu through the MouseDown, MouseOut and Clicked messages, choosing the action
 * by the button's name. Opening hides obj[0] and this button, plays the enter animation and lowers
 * music to 0.4 of its maximum. Closing and repeating play the exit animation and restore full
 * music, and repeating also restarts the level. Exit goes to MapScene.
 */
using UnityEngine;

public class GUIPauseMenuButtons : MonoBehaviour {
	
	public GameObject[] obj;
	private Color normalColor = new Color(1f, 1f, 1f);
	private Color pressedColor = new Color(0.5f, 0.5f, 0.5f);

	void MouseDown()
	{
		GetComponent<SpriteRenderer>().color = pressedColor;
	}

	void MouseOut()
	{
		GetComponent<SpriteRenderer>().color = normalColor;
	}

	void Clicked()
	{	
		if(name == "ButtonOpenMenu")
		{
			obj[0].SetActive(false);
			obj[1].GetComponent<Animator>().Play("GUIPauseEnter");
			gameObject.SetActive(false);
			AudioManager.instance.SetMainMusicVolume(0.4f);
		}
		else if(name == "ButtonClose")
		{
			obj[0].SetActive(true);
			obj[1].GetComponent<Animator>().Play("GUIPauseExit");
			obj[2].SetActive(true);
			AudioManager.instance.SetMainMusicVolume(1f);
		}
		else if(name == "ButtonRepeat")
		{
			obj[0].SetActive(true);
			obj[1].GetComponent<Animator>().Play("GUIPauseExit");
			GameManager.level.RestartCells();
			GameManager.level.ResetLevel();
			AudioManager.instance.SetMainMusicVolume(1f);
		}
		else if(name == "ButtonExit")
		{
			ApplicationManager.instance.ChangeScene("MapScene");
			AudioManager.instance.ReproduceSound(MenuSounds.ReturnHome);
		}
		
		AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
		// This also runs after the open button has deactivated itself, so it is not dark when
		// shown again.
		GetComponent<SpriteRenderer>().color = normalColor;
	}
            }
