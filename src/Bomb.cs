/*
 * A draggable bomb that eases toward a target position every frame, highlights the cells its blast
 * would cover while it is dragged, and either settles on a normal cell or is destroyed when
 * released elsewhere. Awake and OnDestroy keep a shared static count of live bombs and push it to
 * the HUD counter when one exists. Dragging records the cell under the pointer in
 * currentlySelectedCell, and Released hands that cell to Cell.PutBomb. isRotated chooses plus or X
 * highlighting. Explode and Restore switch the child dirt and light visuals.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour
{
	/// <summary>
	/// Shared by all bombs; it goes up in Awake and down in OnDestroy, so it equals the number of
	/// bomb objects alive.
	/// </summary>
	public static int bombCount = 0;
	private Vector3 desiredPosition;
	public Cell currentlySelectedCell;
	public bool isRotated = false;
	public bool hasExploded = false;
	
	
	void Awake()
	{
		bombCount++;
		if (SetBombsAndStepsNumbers.instance != null)
		{
			SetBombsAndStepsNumbers.instance.SetBombs(bombCount);
		}
	}
	
	void Start ()
	{
		// Without this, desiredPosition would stay at its default of zero and Update would pull
		// the bomb toward the origin.
		desiredPosition = transform.position;
	}
	
	void Update ()
	{
		// Closes ten times the remaining gap per second; for example, at 60 fps a 1-unit gap
		// shrinks by about 10 × 1/60 ≈ 0.17 units in one frame.
		Vector3 dif = desiredPosition - transform.position;
		dif.Scale(new Vector3(10, 10, 10));
		transform.position += dif*Time.deltaTime;
	}
	
	public void Rotate()
	{
		// Toggles between the plus and diagonal patterns; the 45° turn about the up axis shows
		// which pattern is active.
		isRotated = !isRotated;
		transform.Rotate(new Vector3(0, 1, 0), 45);
	}
	
	public void StartDrag(Vector3 curScreenPoint)
	{
		
	}
	
	public void Dragging(Vector3 curScreenPoint)
	{
		Ray ray = Camera.main.ScreenPointToRay(curScreenPoint);
		// The bomb follows the pointer projected onto a horizontal plane at height 1, above the
		// board.
		Plane dragPlane = new Plane(Vector3.up, new Vector3(0, 1, 0));
		float dist = 0f;
		if (dragPlane.Raycast(ray, out dist)) 
		{
			desiredPosition = ray.GetPoint(dist);
		}
		RaycastHit hit;

		// A separate physics raycast, reaching up to 50 units, finds the collider under the
		// pointer whatever the plane hit was.
		if(Physics.Raycast( ray, out hit, 50 ))
		{
			Cell cell = hit.collider.gameObject.GetComponent<Cell>();
			if(cell != null)
			{				
				if(currentlySelectedCell != cell)
				{
					// The old highlight must be cleared with the same pattern that drew it, so
					// isRotated is checked again here.
					if(currentlySelectedCell != null)
					{
						if(!isRotated)
							GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, false, false);
						else
							GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, false, false);
					}
					
					// Only NORMAL cells accept a bomb; over any other cell the selection is
					// dropped, so releasing there destroys the bomb.
					if(cell.cellType == CellTypes.NORMAL)
					{
						currentlySelectedCell = cell;
						if(!isRotated)
							GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, true, false);
						else
							GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, true, false);
					}
					else
					{
						currentlySelectedCell = null;
					}
				}
			}
		}
		else
		{
			if(currentlySelectedCell != null)
			{
				if(!isRotated)
					GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, false, false);
				else
					GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, false, false);
			}
			
			currentlySelectedCell = null;
		}
	}
	
	public void Released(Vector3 curScreenPoint)
	{
		// With no target cell, release removes the bomb with the erase sound.
		if(currentlySelectedCell == null)
		{
			DestroyThis();
		}else
		{
			if(!isRotated)
				GameManager.level.SetSelectCellsInPlus(currentlySelectedCell.coordinates, false, false);
			else
				GameManager.level.SetSelectCellsInX(currentlySelectedCell.coordinates, false, false);
			
			currentlySelectedCell.PutBomb(this);
			// This is the same offset Cell.CreateBomb uses, so dropped and tapped bombs rest at
			// the same spot on a cell.
			desiredPosition = currentlySelectedCell.transform.position + new Vector3(0.020743f, 0.5F, -0.024042f);
		}
	}
	
	public void DestroyThis()
	{
		Destroy(gameObject);
		AudioManager.instance.ReproduceSound(GameSounds.BombErase);
	}
	
	public void DestroyThisSilently()
	{
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		// Runs for both destroy paths, so the count stays matched to the Awake increments.
		bombCount--;
		if (SetBombsAndStepsNumbers.instance != null)
		{
			SetBombsAndStepsNumbers.instance.SetBombs(bombCount);
		}
	}
	
	public void Explode()
	{
		// hasExploded only flips after WaitForEndOfFrame, so checks made later in the same frame
		// still read false.
		StartCoroutine(SetExplodedAtEnd());
		GetComponentInChildren<BaseDirt>().FullDirt();
		GetComponentInChildren<BombLight>().TurnOff();
	}
	
	private IEnumerator SetExplodedAtEnd()
	{
		yield return new WaitForEndOfFrame();
		hasExploded = true;
	}
	
	public void Restore()
	{				
		// Undoes Explode for a retry: the flag clears, the dirt is cleaned and the light comes
		// back on.
		hasExploded = false;	
		GetComponentInChildren<BaseDirt>().Clean();
		GetComponentInChildren<BombLight>().TurnOn();
	}
}
