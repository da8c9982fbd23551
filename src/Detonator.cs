/*
 * A detonator dragged from the HUD onto a bomb cell to set it off. Like Bomb, it eases toward
 * desiredPosition each frame and projects the pointer onto a horizontal plane at height 1. Its
 * raycast reaches 15 units, and only BOMB cells are highlighted, one cell at a time. Released
 * starts the explosion of that cell's bomb and snaps to the HUD position; a release with no target
 * glides back to the idle spot 10 units right of it.
 */
using UnityEngine;


public class Detonator : MonoBehaviour
{
	private Vector3 desiredPosition;
	public Cell currentlySelectedCell;
	
	void Start ()
	{
		// Idle spot: 10 units to the right of the HUD position.
		desiredPosition = DetonatorHUD.detonatorHUDposition + new Vector3(10, 0, 0);
	}
	
	void Update ()
	{
		Vector3 offset = desiredPosition - transform.position;
		offset.Scale(new Vector3(10, 10, 10));
		// Same ease as Bomb: ten times the remaining gap per second, scaled by deltaTime.
		transform.position += offset*Time.deltaTime;
	}
	
	public void Dragging(Vector3 curScreenPoint)
	{		
		Ray ray = Camera.main.ScreenPointToRay(curScreenPoint);
		Plane dragPlane = new Plane(Vector3.up, new Vector3(0, 1, 0));
		float dist = 0f;
		if (dragPlane.Raycast(ray, out dist)) 
		{
			desiredPosition = ray.GetPoint(dist);
		}
		
		RaycastHit hit;
		
		if(Physics.Raycast( ray, out hit, 15 ))
		{
			Cell cell = hit.collider.gameObject.GetComponent<Cell>();
			if(cell != null)
			{				
				if(currentlySelectedCell != cell)
				{
					if(currentlySelectedCell != null)
					{
						GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, false);
					}
					// Only cells that hold a bomb can be targeted; any other cell clears the
					// target.
					if(cell.cellType == CellTypes.BOMB)
					{
						currentlySelectedCell = cell;
						GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, true);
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
				GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, false);
			}
			currentlySelectedCell = null;
		}
	}
	
	public void Released(Vector3 curScreenPoint)
	{
		if(currentlySelectedCell == null)
		{
			desiredPosition = DetonatorHUD.detonatorHUDposition + new Vector3(10, 0, 0);
		}else
		{
			// The highlight is cleared before the bomb's explosion starts.
			GameManager.level.SetSelectCell(currentlySelectedCell.coordinates, false);
			GameManager.level.StartExplosion(currentlySelectedCell.bomb);
			
			desiredPosition = DetonatorHUD.detonatorHUDposition;
			
			// The position is set directly, so the detonator appears at the HUD position at once
			// instead of gliding there.
			transform.position = DetonatorHUD.detonatorHUDposition;
		}
		
	}
}
