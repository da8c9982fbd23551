/*
 * Turns editor toolbar buttons into brush selections or a print request, chosen by the clicked
 * object's name.
 */
using UnityEngine;

public class LevelEditorGUI : MonoBehaviour {

    public void Clicked()
    {
        // Has no effect outside editor mode, and it needs LevelEditor.Awake to have set
        // GameManager.levelEditor.
        if (GameManager.currentGameStatus == GameStatus.EDITOR)
        {
            // Names that match no case are ignored.
            switch (name)
            {
                case "Hole":
                    GameManager.levelEditor.currentType = CellTypes.HOLE;
                    break;
                case "Enemy":
                    GameManager.levelEditor.currentType = CellTypes.VIRUS;
                    break;
                case "Normal":
                    GameManager.levelEditor.currentType = CellTypes.NORMAL;
                    break;
                case "Blocked":
                    GameManager.levelEditor.currentType = CellTypes.BLOCKED;
                    break;
                case "PrintLevel":
                    GameManager.levelEditor.PrintLevel();
                    break;
            }
        }
    }
}
