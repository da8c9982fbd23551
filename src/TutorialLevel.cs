/*
 * PlayLevel whose board is built when CreateLevel is called rather than in Start, and whose
 * completion goes to TutorialManager instead of saving a score.
 */
using UnityEngine;

public class TutorialLevel : PlayLevel {
    protected override void Start()
    {
        GameManager.level = this;
    }

    public void CreateLevel(Level lvl)
    {
        currentLevel = lvl;
        GenerateLevel(currentLevel.levelStructure);
        Camera.main.GetComponent<CameraZoom>().AdjustToBounds(levelBoundaries);
    }

    protected override void LevelCompleted()
    {
        print("Explosions Ended with " + Bomb.bombCount + " bombs in " + steps + " steps.");
        (GameManager.instance as TutorialManager).LevelCompleted();
    }
}
