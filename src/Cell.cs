/*
 * One board square. It holds its type and grid coordinates and links to any bomb or virus on it,
 * and it routes input according to the game status. In the editor, a click resets the cell and
 * retypes it. In gameplay, tapping or holding a normal cell creates a bomb, tapping a bomb cell
 * rotates it, dragging lifts it off, and holding for over a second then releasing starts its
 * explosion. SetType keeps cellType and visuals in step. PutBomb and RemoveBomb keep Cell.bomb and
 * Bomb.currentlySelectedCell pointing at each other.
 */
using UnityEngine;

public class Cell : MonoBehaviour 
{
	public GameObject selectObject;
	public GameObject explosion;
	public CellTypes cellType;
	public Vector2 coordinates;
	bool selected = false;
	
	// objects
	public Bomb bomb;
	public Virus virus;
	
	// shade info
	private BaseDirt baseDirt;
	/// <summary>
	/// Zero means no hold is in progress; otherwise it holds the Time.time at which a hold began on
	/// this bomb cell.
	/// </summary>
	private float preparingToExplodeTime;
	
	// Materials
	public Material normalCellMaterial;
	public Material blockedCellMaterial;
	
	void Start()
	{
		baseDirt = GetComponent<BaseDirt>();
	}	
	
	public void SetType(string cellType)
	{
		// Expects a decimal integer code, since Int32.Parse throws on other text; the int overload
		// casts without a range check, so an unmatched value only sets cellType.
		SetType(System.Int32.Parse(cellType));
	}
	
	public void SetType(int cellType)
	{
		SetType((CellTypes)cellType);
	}
	
	public void SetType(CellTypes cellType)
	{
		this.cellType = cellType;
		switch (cellType) {
			case CellTypes.NORMAL:
				break;
			case CellTypes.VIRUS:
				// The virus sits 0.7 above the cell and is parented to the level object rather
				// than to the cell.
				virus = Instantiate(GameManager.instance.virusPrefab, transform.position + new Vector3(0, 0.7f, 0), Quaternion.identity) as Virus;
				virus.transform.parent = GameManager.level.transform;
				break;
			case CellTypes.HOLE:
				// In the editor only the renderer is hidden and the object stays active; in play
				// the whole object is deactivated.
				if(GameManager.currentGameStatus == GameStatus.EDITOR)
					renderer.enabled = false;
				else
					gameObject.SetActive(false);
				break;
			case CellTypes.BOMB:
				break;
			case CellTypes.BLOCKED:
				// The blocked material is picked by the current sector index.
				renderer.sharedMaterial = GameManager.instance.forbiddenCellsMaterials[GameManager.sector];
				break;
			case CellTypes.FINALBOSS:				
				virus = Instantiate(GameManager.instance.virusPrefab) as Virus;
				virus.transform.position = transform.position + new Vector3(0.08419f, 0.1f, -0.38f);
				virus.transform.parent = GameManager.level.transform;
				// A virus is spawned, but the type is recorded as VIRUS so later code handles this
				// cell as an ordinary virus cell.
				this.cellType = CellTypes.VIRUS;
				break;
		}
	}
	
	private void CreateBomb()
	{
		// Guard so a cell never gets a second bomb.
		if(bomb == null)
		{
			bomb = (Bomb)Instantiate(GameManager.instance.bombPrefab);
			bomb.transform.position = this.transform.position + new Vector3(0.020743f, 0.5F, -0.024042f);
			bomb.transform.parent = GameManager.level.transform;
			PutBomb(bomb);
		}
	}
	
	#region INTERACTIONS
	public void Clicked()
	{
		if(GameManager.currentGameStatus == GameStatus.EDITOR)
		{
			RestoreCell();
			SetType(GameManager.levelEditor.currentType);
		}
		else if(GameManager.currentGameStatus == GameStatus.GAMEPLAY)
		{
			if(cellType == CellTypes.NORMAL)
			{
				CreateBomb();
			}
			else if(cellType == CellTypes.BOMB)
			{
				// In the tutorial, rotating is ignored before the turn step, and that step is told when
				// it happens.
				if((GameManager.instance as TutorialManager) != null)
				{
					if((GameManager.instance as TutorialManager).currentStep < TutorialManager.turnStep)
						return;
					if((GameManager.instance as TutorialManager).currentStep == TutorialManager.turnStep)
					{
						(GameManager.instance as TutorialManager).BombRotated();
					}						
				}
				
				bomb.Rotate();
				GameManager.level.OneTimeSelection(coordinates);
				if(!bomb.isRotated)
					AudioManager.instance.ReproduceSound(GameSounds.BombSpin);
				else
					AudioManager.instance.ReproduceSound(GameSounds.BombSpin2);
				
			}
		}
	}
	
	public void StartDrag(Vector3 curScreenPoint)
	{
		if(GameManager.currentGameStatus == GameStatus.GAMEPLAY)
		{
			if((GameManager.instance as TutorialManager) != null)
			{
				// In the tutorial, dragging bombs off cells is ignored before the clear step.
				if((GameManager.instance as TutorialManager).currentStep < TutorialManager.clearStep)
					return;
			}
			
			if(cellType == CellTypes.BOMB)
			{
				// If a hold was under way, its finger effect and looping sound are cancelled
				// before the bomb is lifted.
				if(preparingToExplodeTime == 0)
				{
					RemoveBomb();
				}
				else
				{
					preparingToExplodeTime = 0;
					GameManager.instance.bombFingerExplosion.SetActive(false);
					AudioManager.instance.StopPersistentSound();
					RemoveBomb();
				}
				
			}
		}
	}
	public void HoldStart()
	{
		if(GameManager.currentGameStatus == GameStatus.GAMEPLAY)
		{
			SetSelected(false);
			if(cellType == CellTypes.NORMAL)
			{
				CreateBomb();
			}
			else if(cellType == CellTypes.BOMB)
			{
				preparingToExplodeTime = Time.time;
				
				GameManager.instance.bombFingerExplosion.SetActive(true);
				
				// The finger effect sits one unit from the camera on the line toward the bomb,
				// faces the camera and is then tilted 90° about x.
				Ray ray = new Ray(Camera.main.transform.position, bomb.transform.position - Camera.main.transform.position);
				GameManager.instance.bombFingerExplosion.transform.position = ray.GetPoint(1);
				GameManager.instance.bombFingerExplosion.transform.LookAt(Camera.main.transform);
				GameManager.instance.bombFingerExplosion.transform.Rotate(new Vector3(1, 0, 0), 90);
				
				AudioManager.instance.ReproducePersistentSound(GameSounds.ActivateBombStart);
				// The start sound plays first and the loop is queued to follow it.
				AudioManager.instance.SetNextPersistentSound(GameSounds.ActivateBombLoop);
			}
		}
	}
	
	public void EndClick()
	{
		if(GameManager.currentGameStatus == GameStatus.GAMEPLAY)
		{
			if(cellType == CellTypes.BOMB)
			{
				if(preparingToExplodeTime != 0)
				{
					AudioManager.instance.StopPersistentSound();					
					// Only holds longer than one second detonate; for example, a hold starting at
					// t=3.0 and released at 4.2 gives 1.2 and starts the explosion, while a
					// release at 3.8 only cancels.
					if(Time.time-preparingToExplodeTime>1)
					{
						GameManager.level.StartExplosion(bomb);
					}
					GameManager.instance.bombFingerExplosion.SetActive(false);
					preparingToExplodeTime = 0;
				}
			}
		}
	}
	#endregion
	
	public void SetSelected(bool value, bool isTemp = false)
	{
		if(value)
		{
			// A temporary selection plays the one-shot animation and leaves the selected flag
			// unchanged.
			if(isTemp)
			{
				TempSelection();
				return;
			}
		}		
		selected = value;
		
		if(selected)
		{
			selectObject.SetActive(true);
			selectObject.GetComponent<Animator>().Play("SelectSpriteAnimation");
		}
		else
		{
			selectObject.SetActive(false);
		}
	}

	public void PutBomb(Bomb bomb)
	{
		this.bomb = bomb;
		
		// A bomb dropped by dragging already points at this cell, so only a fresh bomb from
		// CreateBomb, whose link is still null, gets the extra OneTimeSelection.
		if(this.bomb.currentlySelectedCell != this)
		{
			this.bomb.currentlySelectedCell = this;
			SetType(CellTypes.BOMB);
			GameManager.level.OneTimeSelection(coordinates);
		}
		else
		{
			this.bomb.currentlySelectedCell = this;
			SetType(CellTypes.BOMB);
		}
		AudioManager.instance.StopPersistentSound();
		AudioManager.instance.ReproduceSound(GameSounds.BombON);
	}
	
	public void RemoveBomb()
	{
		if(bomb != null)
		{
			// The bomb object is passed to the input manager to go on being dragged; both links
			// are cleared and the cell returns to NORMAL.
			bomb.StartDrag(Vector3.zero);
			GameManager.inputManager.ChangeGameobject(bomb.gameObject);
			
			bomb.currentlySelectedCell = null;
			bomb = null;
			SetType(CellTypes.NORMAL);
		}
	}
	
	public void RemoveAndDestroyBomb()
	{
		if(bomb != null)
		{
			// Unity carries out Destroy after the current update, so the bomb reference can still
			// be used on the next lines.
			bomb.DestroyThisSilently();
			
			bomb.currentlySelectedCell = null;
			bomb = null;
			SetType(CellTypes.NORMAL);
		}
	}
	
	public void Explode()
	{
		// The first explosion enables the object; later ones restart the "Explosion" state from
		// time 0 on layer 0.
		if(!explosion.activeSelf)
			explosion.SetActive(true);
		else
			explosion.GetComponent<Animator>().Play("Explosion",0,0);
		DamageCell();
	}
	
	private void DamageCell()
	{
		baseDirt.Dirt();
	}
	
	public void RestoreCell()
	{
		// Editor reset destroys any virus, shows the normal material and sets the type directly.
		// Gameplay reset cleans the dirt and restores the virus or bomb for a retry, and holes are
		// skipped.
		if(GameManager.currentGameStatus == GameStatus.EDITOR)
		{
			if(virus != null)
			{
				Destroy(virus.gameObject);
				virus = null;
			}
			
			renderer.enabled = true;
			renderer.sharedMaterial = normalCellMaterial;
			cellType = CellTypes.NORMAL;		
		}
		else
		{
			if(cellType != CellTypes.HOLE)
				baseDirt.Clean();
			if(cellType == CellTypes.VIRUS)
				virus.Restore();
			if(cellType == CellTypes.BOMB)
				bomb.Restore();
		}
	}
	
	public void TempSelection()
	{
		selectObject.SetActive(true);
		selectObject.GetComponent<Animator>().Play("SelectSpriteAnimationOnce",-1,0);
	}
	
	
}
