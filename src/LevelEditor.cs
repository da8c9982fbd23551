/*
 * Builds a 9×9 grid of editable cells and can print it as C# source text. Awake registers this
 * editor in GameManager, which lets LevelEditorGUI change currentType and call PrintLevel.
 */
using UnityEngine;

public class LevelEditor : MonoBehaviour {

    
    public Cell[,] Cells;

	public Cell cellPrefab;
	public Virus virusPrefab;
    
    public CellTypes currentType = CellTypes.HOLE;

    void Awake()
    {
        GameManager.levelEditor = this;
        GameManager.currentGameStatus = GameStatus.EDITOR;

    }
	void Start () {
        GenerateEmptyLevel();
	}

    void GenerateEmptyLevel()
    {
        Cells = new Cell[9,9];

        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                // Column j maps to x = j − 4 and row i to z = 4 − i, so Cells[0,0] sits at
                // (−4,0,4) and Cells[8,8] at (4,0,−4), centred on the origin.
                Cells[j, i] = Instantiate(cellPrefab, new Vector3(j - 4, 0, -i + 4), Quaternion.identity) as Cell;
                // The object name uses 1-based numbers, while coordinates keeps the 0-based
                // (column, row).
                Cells[j, i].gameObject.name = "Cell-" + (j + 1) + "-" + (i + 1);

                Cells[j, i].gameObject.transform.parent = this.transform;

                Cells[j, i].SetType(CellTypes.NORMAL);
                Cells[j, i].coordinates = new Vector2( j , i );

                Cells[j, i].transform.Rotate(Vector3.left, 90);
                
            }
        }

    }


    /// <summary>
    /// Emits the body of a GetLevelX method. It writes nine quoted rows, and each row holds the
    /// integer value of every cell's type from column 0 to column 8. A one-digit-per-cell layout
    /// assumes every CellTypes value is below 10. Rows 0 to 7 end with " + and a newline so the
    /// strings concatenate; row 8 closes the statement with ";.
    /// </summary>
    public void PrintLevel()
    {
        string s = "public static string GetLevelX()\n{\nstring lvl;\nlvl = ";

        for (int i = 0; i < 9; i++)
        {
            s += "\"";
            for (int j = 0; j < 9; j++)
            {
                s += string.Empty + (int)Cells[j, i].cellType;
            }

            if (i < 8)
                s += "\" +\n";
            else
                s += "\";\n";
        }

        s += "return lvl;\n}";

        print(s);

    }
}
