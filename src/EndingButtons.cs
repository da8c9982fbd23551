/*
 * Sprite button for the ending screen. It darkens on MouseDown and restores its colour on
 * MouseOut. On Clicked it acts by its GameObject name, loading the Title scene or opening a URL,
 * then plays the generic button sound.
 */
using UnityEngine;

public class EndingButtons : MonoBehaviour
{
	
	public GameObject[] obj;	
	private Color normalColor = new Color(1f, 1f, 1f);
	private Color pressedColor = new Color(0.5f, 0.5f, 0.5f);
		
	void MouseDown(){
		GetComponent<SpriteRenderer>().color = pressedColor;
	}

	void MouseOut(){
		GetComponent<SpriteRenderer>().color = normalColor;
	}

	void Clicked(){
		if(name == "ContinueBtn"){
			ApplicationManager.instance.ChangeScene("Title");
		}else if(name == "GetPrizeBtn"){
			Application.OpenURL("http://prize.example/claim");
		}
		
		AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
		GetComponent<SpriteRenderer>().color = normalColor;
	}
}
