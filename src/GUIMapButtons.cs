/*
 * Tints this sprite button grey while pressed and white again on mouse-out or click; each click
 * plays the generic button sound.
 */
using UnityEngine;

public class GUIMapButtons : MonoBehaviour {

    public GameObject[] obj;

    Color normalColor = new Color(1, 1, 1);
    Color pressedColor = new Color(.5f, .5f, .5f);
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
        // Only the object named "ExitMap" changes scene; any other object with this script just
        // plays the sound and resets its tint.
        if (name == "ExitMap")
        {
            ApplicationManager.instance.ChangeScene("Title");
        }

        AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
        GetComponent<SpriteRenderer>().color = normalColor;
    }
}
