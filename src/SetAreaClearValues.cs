/*
 * Fills the area clear screen each time it is enabled. SetNumbers shows the level's best bombs and
 * steps beside the player's counts as two-digit sprite readouts and colours each pair. SetRewards
 * shows or hides each ring and medal by comparing saved award values with the level's bests. The
 * four ReproduceSound methods each play one stage clear clip.
 */
using UnityEngine;

public class SetAreaClearValues : MonoBehaviour {
    public GameObject bombRing;
    public GameObject stepsRing;
    public GameObject bombMedal;
    public GameObject stepsMedal;
    public SpriteRenderer yourBombLeftNumber;
    public SpriteRenderer yourBombRightNumber;
    public SpriteRenderer bombsSlash;
    public SpriteRenderer yourStepsLeftNumber;
    public SpriteRenderer yourStepsRightNumber;
    public SpriteRenderer stepsSlash;
    public SpriteRenderer bombLeftNumber;
    public SpriteRenderer bombRightNumber;
    public SpriteRenderer stepsLeftNumber;
    public SpriteRenderer stepsRightNumber;

    /// <summary>
    /// Digit sprites are indexed by value, so at least ten entries are needed for digits 0 to 9.
    /// </summary>
    public Sprite[] numbers;

    void OnEnable()
    {
        SetNumbers();
        SetRewards();
    }

    void SetRewards()
    {

        int bestBombs = GameManager.level.currentLevel.bestBombs;
        int bestSteps = GameManager.level.currentLevel.bestSteps;
        // Load must return at least two comma-separated integers: field 0 is compared with
        // bestBombs and field 1 with bestSteps.
        string levelAwards = GameManager.instance.Load();
        string[] AwardsNumbers = levelAwards.Split(new char[] { ',' });


        // A ring and medal show when the saved value is at or below the best. For example, "4,10"
        // with bests 5 and 8 shows the bomb pair and hides the steps pair.
        if (int.Parse(AwardsNumbers[0]) > bestBombs)
        {
            bombRing.SetActive(false);
            bombMedal.SetActive(false);
        }
        else
        {
            bombRing.SetActive(true);
            bombMedal.SetActive(true);
        }

        if (int.Parse(AwardsNumbers[1]) > bestSteps)
        {
            stepsRing.SetActive(false);
            stepsMedal.SetActive(false);
        }
        else
        {
            stepsRing.SetActive(true);
            stepsMedal.SetActive(true);
        }
    }

    void SetNumbers()
    {
        string b = GameManager.level.currentLevel.bestBombs.ToString();
        string s = GameManager.level.currentLevel.bestSteps.ToString();

        // Two-digit readout: a number of two or more characters shows its first two digits, and a
        // shorter one gets a leading 0. For example, 7 shows 0 and 7, and 12 shows 1 and 2.
        if (b.Length > 1)
        {
            bombLeftNumber.sprite = numbers[int.Parse(string.Empty + b[0])];
            bombRightNumber.sprite = numbers[int.Parse(string.Empty + b[1])];
        }
        else
        {
            bombLeftNumber.sprite = numbers[0];
            bombRightNumber.sprite = numbers[int.Parse(string.Empty + b[0])];
        }

        if (s.Length > 1)
        {
            stepsLeftNumber.sprite = numbers[int.Parse(string.Empty + s[0])];
            stepsRightNumber.sprite = numbers[int.Parse(string.Empty + s[1])];
        }
        else
        {
            stepsLeftNumber.sprite = numbers[0];
            stepsRightNumber.sprite = numbers[int.Parse(string.Empty + s[0])];
        }

        // The player's counts come from Bomb.bombCount and GameManager.level.steps, and they use
        // the same two-digit rule.
        string yourBombs = Bomb.bombCount.ToString();
        string yourSteps = GameManager.level.steps.ToString();

        if (yourBombs.Length > 1)
        {
            yourBombLeftNumber.sprite = numbers[int.Parse(string.Empty + yourBombs[0])];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + yourBombs[1])];
        }
        else
        {
            yourBombLeftNumber.sprite = numbers[0];
            yourBombRightNumber.sprite = numbers[int.Parse(string.Empty + yourBombs[0])];
        }

        if (yourSteps.Length > 1)
        {
            yourStepsLeftNumber.sprite = numbers[int.Parse(string.Empty + yourSteps[0])];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + yourSteps[1])];
        }
        else
        {
            yourStepsLeftNumber.sprite = numbers[0];
            yourStepsRightNumber.sprite = numbers[int.Parse(string.Empty + yourSteps[0])];
        }

        Color normalColor = new Color(1f, 1f, 1f);
        Color recordColor = new Color(0.42f, 1f, 0.35f);

        // A pair turns record green when the player's count is at or below the best, so a tie
        // counts. For example, with a best of 5, 5 bombs shows green and 6 shows white. The
        // strings round-trip the same ints, so this compares the numbers.
        if (int.Parse(yourBombs) > int.Parse(b))
        {
            yourBombLeftNumber.color = normalColor;
            yourBombRightNumber.color = normalColor;
            bombLeftNumber.color = normalColor;
            bombRightNumber.color = normalColor;
            bombsSlash.color = normalColor;
        }
        else
        {
            yourBombLeftNumber.color = recordColor;
            yourBombRightNumber.color = recordColor;
            bombLeftNumber.color = recordColor;
            bombRightNumber.color = recordColor;
            bombsSlash.color = recordColor;
        }

        if (int.Parse(yourSteps) > int.Parse(s))
        {
            yourStepsLeftNumber.color = normalColor;
            yourStepsRightNumber.color = normalColor;
            stepsLeftNumber.color = normalColor;
            stepsRightNumber.color = normalColor;
            stepsSlash.color = normalColor;
        }
        else
        {
            yourStepsLeftNumber.color = recordColor;
            yourStepsRightNumber.color = recordColor;
            stepsLeftNumber.color = recordColor;
            stepsRightNumber.color = recordColor;
            stepsSlash.color = recordColor;
        }

    }

    /// <summary>
    /// Each of these four plays its clip as a one-shot on the shared sound channel, so the clips
    /// can overlap.
    /// </summary>
    public void ReproduceSound1()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear);
    }

    public void ReproduceSound2()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear2);
    }

    public void ReproduceSound3()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear3);
    }

    public void ReproduceSound4()
    {
        AudioManager.instance.ReproduceSound(GameSounds.StageClear4);
    }
}
