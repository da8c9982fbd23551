/*
 * Shows the level's best bombs and steps and the player's counts as two-digit sprite readouts,
 * plus award markers. Awake publishes the component in the static instance, and OnDestroy clears
 * it, so other scripts can set mustShow and call UpdateAwards. Start fills the best digits. Then,
 * depending on GameManager.instance.hasCompletedTheLevelBefore(), it either shows the awards or
 * switches the whole object off.
 */
using UnityEngine;

public class SetBombsAndStepsNumbers : MonoBehaviour {

    public SpriteRenderer bombLeftNumber;
    public SpriteRenderer bombRightNumber;
    public SpriteRenderer stepsLeftNumber;
    public SpriteRenderer stepsRightNumber;
    public SpriteRenderer yourBombLeftNumber;
    public SpriteRenderer yourBombRightNumber;
    public SpriteRenderer yourStepsLeftNumber;
    public SpriteRenderer yourStepsRightNumber;
    public GameObject bombsAward;
    public GameObject stepsAward;

    public Sprite[] numbers;
    public bool mustShow;
    public static SetBombsAndStepsNumbers instance;
    
    void Awake() {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

	void Start () {
        SetNumbers();

        if (GameManager.instance.hasCompletedTheLevelBefore())
        {
            UpdateAwards();
            mustShow = true;
        }
        else
        {
            // Deactivating does not run OnDestroy, so instance stays set and TurnOn can bring the
            // object back later.
            TurnOff();
            mustShow = false;
        }
	}

    void SetNumbers()
    {
        string b = GameManager.level.currentLevel.bestBombs.ToString();
        string s = GameManager.level.currentLevel.bestSteps.ToString();

        // Same two-digit rule as SetAreaClearValues: 9 shows 0 and 9, and 15 shows 1 and 5.
        if (b.Length > 1)
        {
            bombLeftNumber.sprite = numbers[int.Parse(string.Empty + b[0])];
            bombRightNumber.sprite = numbers[int.Parse(string.Empty + b[1])];
        }
        else
        {
            bombLeftNumber.sprite = numbers[0];
            bombRightNumber.sprite = numbers[int.Parse(string.Empty +b[0])];
        }

        if (s.Length > 1)
        {
            stepsLeftNumber.sprite = numbers[int.Parse(string.Empty + s[0])];
            stepsRightNumber.sprite = numbers[int.Parse(string.Empty + s[1])];
        }
        else
        {
            stepsLeftNumber.sprite = numbers[0];
            stepsRightNumber.sprite = numbers[int.Parse(string.Empty +s[0])];
        }
    }

    /// <summary>
    /// Shows b in the player's bomb readout. Only its first two digits appear, with a leading 0
    /// when b is under ten.
    /// </summary>
    public void SetBombs(int b)
    {
        string n = b.ToString();
        

        if (n.Length > 1)
        {
            yourBombLeftNumber.sprite = numbers[int.Parse(string.Empty + n[0])];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + n[1])];
        }
        else
        {
            yourBombLeftNumber.sprite = numbers[0];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + n[0])];
        }
    }

    public void SetSteps(int s)
    {
        string n = s.ToString();

        if (n.Length > 1)
        {
            yourStepsLeftNumber.sprite = numbers[int.Parse(string.Empty + n[0])];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + n[1])];
        }
        else
        {
            yourStepsLeftNumber.sprite = numbers[0];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + n[0])];
        }
    }

    public void TurnOn()
    {
        // Does nothing while mustShow is false, so the readout stays hidden until something sets
        // mustShow.
        if(mustShow) gameObject.SetActive(true);
    }

    public void TurnOff()
    {
        gameObject.SetActive(false);
        // Resets the player's steps readout to 00 while the object is hidden.
        yourStepsLeftNumber.sprite = numbers[0];
        yourStepsRightNumber.sprite = numbers[0];
    }

    public void UpdateAwards()
    {
        int bestBombs = GameManager.level.currentLevel.bestBombs;
        int bestSteps = GameManager.level.currentLevel.bestSteps;
        string levelAwards = GameManager.instance.Load();
        string[] AwardsNumbers = levelAwards.Split(new char[] { ',' });


        // An award marker shows when the saved value is at or below the best, as on the area clear
        // screen.
        if (int.Parse(AwardsNumbers[0]) > bestBombs)
        {
            bombsAward.SetActive(false);
        }else{
            bombsAward.SetActive(true);
        }

        if (int.Parse(AwardsNumbers[1]) > bestSteps)
        {
            stepsAward.SetActive(false);
        }else{
            stepsAward.SetActive(true);
        }
    }
}
