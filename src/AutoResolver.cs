/*
 * Builds a 9 by 9 grid from a level's structure string and starts a neighbour search from each
 * virus cell. Start passes LevelsList.GetLevel(0,0) to Resolve. Resolve runs Init, which resets
 * the explosion lists and stores the '1' and '0' counts, then CreateCells, which fills Cells and
 * cellsWithVirus, then TryToResolve, which needs both. TryToResolve tests the eight neighbours of
 * every virus cell with CanExplodeIn.
 */
using UnityEngine;

public partial class AutoResolver : MonoBehaviour
{
	private  Level level;
	private int totalBlankSpaces;
    //empieza en 0
	private int totalVirus;
	private System.Collections.Generic.List< Cell > cellsWithVirus;
    //empieza en 0
	private int virusDestroyedThisStep;
	private bool solved;
	private int steps;
	private int bombs;
	private Solution bestStepsSolution;
	private Solution bestBombsSolution;	
	private Cell[,] Cells;	
	private System.Collections.Generic.List<Explosion> explosions;
	private System.Collections.Generic.List<Explosion> explosionsToAdd;
	private System.Collections.Generic.List<Explosion> explosionsToRemove;
	private System.Collections.Generic.List<Explosion> explosionsToPrevent;
	void Start ()
	{
		Resolve(LevelsList.GetLevel(0,0));
	}

	public void Resolve (Level lvl)
	{
		Init(lvl);
		CreateCells( lvl.levelStructure );
		TryToResolve ();
	}

	private void Init (Level lvl){
		level = lvl;
		explosions = new System.Collections.Generic.List<Explosion>();
		explosionsToAdd = new System.Collections.Generic.List<Explosion>();
		explosionsToRemove = new System.Collections.Generic.List<Explosion>();
		explosionsToPrevent = new System.Collections.Generic.List<Explosion>();
		totalVirus = lvl.levelStructure.CountCharacter('1');
		totalBlankSpaces = lvl.levelStructure.CountCharacter('0');

	}

	private void CreateCells (string levelInfo){

		Cells = new Cell[9,9];
		cellsWithVirus= new System.Collections.Generic.List<Cell>();

		for (int j = 0; j < 9; j++) {
			for (int i = 0; i < 9; i++) {	
				// Consumes levelInfo one character at a time with the outer loop as the row, so
				// string index j*9+i fills Cells[i,j]; for example, index 10 lands at (1,1). The
				// string needs at least 81 digit characters, or Substring or int.Parse throws.
				string character = levelInfo.Substring(0,1);
				levelInfo = levelInfo.Substring(1);
				// Cells is a struct array, so calling SetType on an element changes it in place.
				Cells[i,j].SetType(character);
				Cells[i,j].coordinates = new Vector2(i,j);
				
				// The list stores a copy of the struct, which is why the type and coordinates are
				// set first.
				if(Cells[i,j].cellType == CellTypes.VIRUS) cellsWithVirus.Add(Cells[i,j]);
			}
		}
	}

    /// <summary>
    /// Try to resolve the Level
    /// </summary>
    private void TryToResolve()
    {
        foreach (Cell c in cellsWithVirus)
        {
            CreatePossiblePathsFrom(c, c, Vector2.zero, c);

        }
    }

    /// <summary>
    /// Explores the neighbouring cells of the given Cell.
    /// Last Cell is important for knowing where do we came down
    /// </summary>
    /// <param name="c">The cell to explore in</param>
    /// <param name="lc">The last cell explored</param>
    private void CreatePossiblePathsFrom(Cell c, Cell lc, Vector2 dir, Cell virusCell)
    {
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                // Offsets from -1 to 1 on both axes, minus (0,0), give the eight surrounding
                // cells, diagonals included.
                if (i == 0 && j == 0) continue;

                Vector2 nextCellCoords = new Vector2((int)c.coordinates.x + i, (int)c.coordinates.y + j);

                if (CanExplodeIn(nextCellCoords) && (nextCellCoords != lc.coordinates))
                {
                }
            }
        }
    }

    public bool CanExplodeIn(Vector2 cellCoordinates)
    {
        // Bounds are checked first so the lookup below never indexes outside 0..8; for example,
        // (9,3) returns false here.
        if (cellCoordinates.x < 0 || cellCoordinates.y < 0 || cellCoordinates.x > 8 || cellCoordinates.y > 8)
        {
            return false;
        }

        if (Cells[(int)cellCoordinates.x, (int)cellCoordinates.y].cellType == CellTypes.EMPTY || Cells[(int)cellCoordinates.x, (int)cellCoordinates.y].cellType == CellTypes.BLOCKED)
        {
            return true;
        }

        return false;
    }

    public struct Cell
    {
        public Vector2 coordinates;
        public CellTypes cellType;

        public void SetType(string cellType)
        {
            // Parses a one-digit string and casts the number to CellTypes, so "1" becomes
            // (CellTypes)1. A non-numeric string throws FormatException.
            SetType(int.Parse(cellType));
        }

        public void SetType(int cellType)
        {
            SetType((CellTypes)cellType);
        }
        public void SetType(CellTypes cellType)
        {
            this.cellType = cellType;
        }
    }

    public struct Bomb
    {
        public Vector2 coordinates;
        public bool rotated;
    }

    public struct Solution
    {
        public string level;
        public int totalSteps;
        public int totalBombs;
    }
}
