/*
 * Sprite button that darkens while pressed and resets when the pointer leaves. A click disables
 * the first obj's TutorialText, stops the persistent sound, plays the button sound and loads
 * MapScene.
 */
using UnityEngine;

public class GUITutorialSkipButton : MonoBehaviour {

    public GameObject[] obj;

    private Color normalColor = new Color(1, 1, 1);

    private Color pressedColor = new Color(.5f, .5f, .5f);

    void Start()
    {
        // Shown only when this tutorial level was completed before; the cast assumes
        // GameManager.instance is a TutorialManager.
        if (!(GameManager.instance as TutorialManager).hasCompletedTheLevelBefore())
        {
            gameObject.SetActive(false);
        }
    }

    void MouseDown()
    {
        this.GetComponent<SpriteRenderer>().color = pressedColor;
    }

    void MouseOut()
    {
        this.GetComponent<SpriteRenderer>().color = normalColor;
    }

    void Clicked()
    {
        obj[0].GetComponent<TutorialText>().enabled = false;
        AudioManager.instance.StopPersistentSound();
        AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
        this.GetComponent<SpriteRenderer>().color = normalColor;
        ApplicationManager.instance.ChangeScene("MapScene");
    }
}
