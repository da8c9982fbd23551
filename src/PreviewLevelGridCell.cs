/*
 * Draws one cell of the level preview grid. SetSector picks a sector's sprite set, and SetType
 * maps a cell type, given as text, number or enum, onto that set.
 */
using UnityEngine;

public class PreviewLevelGridCell : MonoBehaviour {

    public Sprite holeCell;

    public Sprite[] S1Cells;
    public Sprite[] S2Cells;
    public Sprite[] S3Cells;
    public Sprite[] S4Cells;

    SpriteRenderer sr;
    CellTypes currentCellType;
    Sprite[] currentSectorCells;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Sector 4 reuses the first set. Other values keep the previous array, which stays null if
    /// SetSector was never called, so it must run before SetType.
    /// </summary>
    public void SetSector(int s)
    {
        switch (s)
        {
            case 0:
                currentSectorCells = S1Cells;
                break;
            case 1:
                currentSectorCells = S2Cells;
                break;
            case 2:
                currentSectorCells = S3Cells;
                break;
            case 3:
                currentSectorCells = S4Cells;
                break;
            case 4:
                currentSectorCells = S1Cells;
                break;
        }
    }

    /// <summary>
    /// Parses the digit text and delegates to the int overload, which casts it to CellTypes. For
    /// example, "2" becomes (CellTypes)2.
    /// </summary>
    public void SetType(string cellType)
    {
        SetType(int.Parse(cellType));
    }

    public void SetType(int cellType)
    {
        SetType((CellTypes)cellType);
    }

    /// <summary>
    /// Each sector array needs at least three sprites: 0 for normal, 1 for virus and 2 for blocked.
    /// Holes use the shared sprite, and unmatched types leave the current sprite unchanged.
    /// </summary>
    public void SetType(CellTypes cellType)
    {
        switch (cellType)
        {
            case CellTypes.NORMAL:
                sr.sprite = currentSectorCells[0];
                break;
            case CellTypes.VIRUS:
                sr.sprite = currentSectorCells[1];
                break;
            case CellTypes.BLOCKED:
                sr.sprite = currentSectorCells[2];
                break;
            case CellTypes.HOLE:
                sr.sprite = holeCell;
                break;
        }
    }
}
