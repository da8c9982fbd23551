/*
 * One script for several title buttons, each behaving according to its GameObject name. Start
 * hides the ending button until the game is completed, and shows its award markers according to
 * saved keys. It also hides the store button when ads are off. Presses darken the sprite, and
 * Clicked dispatches by name, plays a sound and restores the color.
 */
using UnityEngine;

public class TitleButtons : MonoBehaviour {

	/// <summary>
	/// What these entries mean depends on the name: award markers and a blocker for EnterEnding, a
	/// window for StoreBtn and CloseWindowBtn, and a blocker for Credits.
	/// </summary>
	public GameObject[] obj;

	private Color normalColor = new Color(1,1,1);
	private Color pressedColor = new Color(0.5f,0.5f,0.5f);

	void Awake()
	{

	}

	void Start()
	{
		if (name == "EnterEnding") {
			if (!PlayerPrefs.HasKey ("GameCompleted")) {
				gameObject.SetActive(false);
				return;
			}

			if(PlayerPrefs.HasKey("AllBombsAwards"))
			{
				obj[0].SetActive(true);
			}
			else
			{
				obj[0].SetActive(false);
			}

			if(PlayerPrefs.HasKey("AllStepsAwards"))
			{
				obj[1].SetActive(true);
			}
			else
			{
				obj[1].SetActive(false);
			}
		}

		if (name == "StoreBtn" && !ApplicationManager.instance.AdsEnabled) {
			gameObject.SetActive(false);
		}
	}

	void MouseDown () {
		// Credits and EnterEnding keep their sprite color; every other name gets the pressed tint.
		if (name != "Credits" && name != "EnterEnding") 
		{
			GetComponent<SpriteRenderer>().color = pressedColor;
		}
	}
	
	void MouseOut () {
		if (name != "Credits" && name != "EnterEnding") 
		{
			GetComponent<SpriteRenderer>().color = normalColor;
		}
	}

	void Clicked()
	{
		if(name == "Credits")
		{
			// While obj[0] is visible, the credits page is not opened.
			if(obj[0].activeSelf) return;

			Application.OpenURL("https://www.facebook.com/PelvoviaGames");
		}
		else if(name == "EnterEnding")
		{
			if(obj[2].activeSelf) return;

			ApplicationManager.instance.ChangeScene("Ending");
		}
		else if(name == "StoreBtn")
		{
			if(obj[0].activeSelf)
			{
				obj[0].SetActive(false);
			}
			else
			{
				obj[0].SetActive(true);
			}
		}
		else if(name == "CloseWindowBtn")
		{
			obj[0].SetActive(false);
		}
		else if(name == "BuyBtn")
		{
			IAPHandler.instance.BuyNoADS();
		}

		AudioManager.instance.ReproduceSound (MenuSounds.GenericButton);
		
		if (name != "Credits" && name != "EnterEnding") 
		{
			GetComponent<SpriteRenderer>().color = normalColor;
		}
	}
}
