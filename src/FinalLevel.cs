/*
 * Builds the final board. The passed level data is ignored, and a fixed 9×9 grid centred on the
 * origin is laid out from a hardcoded string of one-digit cell codes. Completion is reported to
 * FinalLevelManager with the live bomb count and the step count.
 */
using UnityEngine;

public class FinalLevel : PlayLevel 
{
	protected override void GenerateLevel(string levelInfo)
	{
		levelInfo = "000000000000000000000000000000000000000010000000000000000000000000000000000000000";
		Cells = new Cell[9,9];
		for(int y=0; y<9; y++)
		{
			for(int x=0; x<9; x++)
			{
				// One character is taken per cell, row by row; the cell is placed at (x-4, 0,
				// 4-y), so (4,4) lands on the origin and growing y goes toward -z.
				string cellCode = levelInfo.Substring(0,1);
				levelInfo = levelInfo.Substring(1);				
				Cells[x,y] = Instantiate(GameManager.instance.cellPrefab, new Vector3(x-4, 0, 4-y), Quaternion.identity) as Cell;
				Cells[x,y].gameObject.name = "Cell-" + (x+1) + "-" + (y+1);
				Cells[x,y].gameObject.transform.parent = this.transform;
				// Code "1" is passed on as "5".
				if(cellCode=="1") cellCode = "5";
				Cells[x,y].SetType(cellCode);
				Cells[x,y].coordinates = new Vector2(x,y);
				Cells[x,y].transform.Rotate(Vector3.left, 90);
				
				if (Cells[x,y].cellType != CellTypes.HOLE)
				{					
					// A zero size means the bounds are not set yet: the first non-hole cell seeds
					// them with a unit box, and later cells enlarge them by 1.5-unit boxes.
					if(levelBoundaries.size == Vector3.zero)
						levelBoundaries = new Bounds(Cells[x,y].transform.position, Vector3.one);
					else
						levelBoundaries.Encapsulate(new Bounds(Cells[x,y].transform.position, Vector3.one * 1.5f));
				}
			}
		}
	}

	protected override void LevelCompleted()
	{		
		(GameManager.instance as FinalLevelManager).LevelCompleted(Bomb.bombCount, steps);
	}
}
