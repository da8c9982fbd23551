/*
 * Handles the area clear buttons through the MouseDown, MouseOut and Clicked messages, and a press
 * darkens the sprite. ContinueButton returns to MapScene. RetryButton shows obj[0], plays
 * ClearIntro on obj[1] and hides it, shows the award readout again, and restarts the cells and the
 * music volume.
 */
using UnityEngine;

public class GUIAreaClearMenuButtons : MonoBehaviour
{
	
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
		if(name == "ContinueButton")
		{
			ApplicationManager.instance.ChangeScene("MapScene");
			AudioManager.instance.ReproduceSound(MenuSounds.ReturnHome);
		}
		else if(name == "RetryButton")
		{
			obj[0].SetActive(true);
			obj[1].GetComponent<Animator>().Play("ClearIntro");
			obj[1].SetActive(false);
			
			SetBombsAndStepsNumbers.instance.mustShow = true;
			SetBombsAndStepsNumbers.instance.UpdateAwards();
			
			GameManager.level.RestartCells();
			AudioManager.instance.SetMainMusicVolume(1f);
		}
		
		// Runs after every click, so Continue plays both the return sound and this one.
		AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
		GetComponent<SpriteRenderer>().color = normalColor;
	}
}
