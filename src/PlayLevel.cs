/*
 * Runs one puzzle board. Start reads the level string for the current sector and builds a 9×9 grid
 * of Cell objects, and the selection methods highlight the plus or X lines a bomb would cover.
 * StartExplosion begins a chain that Explode advances one timed step at a time, moving each
 * Explosion and then applying the changes they queued. A step that destroys a virus ends the chain
 * as completion or failure, and a chain that runs dry also fails. RestartCells and RestartAllCells
 * then restore the board for another attempt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A class that will control all aspects relevant to a level.
/// This includes initial set-up, saving and loading and principal actions
/// such as the explosion.
/// </summary>
public class PlayLevel : MonoBehaviour {

	public Level currentLevel;
    /// <summary>
    /// Counted by VirusDestroyed during a step; any nonzero value ends the chain after that step.
    /// </summary>
    private int virusDestroyedThisStep;
    /// <summary>
    /// Number of Explode calls in the current chain; reset by StartExplosion and passed to Save and
    /// the on-screen counter.
    /// </summary>
    public int steps;

    /// <summary>
    /// World-space box around the non-hole cells, built by GenerateLevel and handed to CameraZoom
    /// to frame the board.
    /// </summary>
    public Bounds levelBoundaries;
	
	/// <summary>
	/// Indexed [column, row] from 0 to 8; column 0 sits at x = -4 and row 0 at z = 4.
	/// </summary>
	public Cell[,] Cells;
	
	/// <summary>
	/// Changes asked for during a step go through the queues below, because altering this list
	/// inside Explode's foreach would throw.
	/// </summary>
	public List<Explosion> explosions;
	/// <summary>
	/// Filled by AddExplosion, RemoveExplosion and PreventExplosion, and emptied at the end of each
	/// step and by ExplosionsEnded.
	/// </summary>
	public List<Explosion> explosionsToAdd; 
	public List<Explosion> explosionsToRemove;
	public List<Explosion> explosionsToPrevent;
	
	/// <summary>
	/// Set by ResetLevel so the next RestartAllCells also destroys placed bombs; a restore after a
	/// failed chain keeps them.
	/// </summary>
	private bool removeBombsOnRestart;
	
	// Use this for initialization.
	private void Awake() {
		// Set in Awake, before any Start runs, so GameManager.level already refers to this board
		// when other Start methods run.
		GameManager.level = this;
		explosions = new List<Explosion>();
		explosionsToAdd = new List<Explosion>();
		explosionsToRemove = new List<Explosion>();
		explosionsToPrevent = new List<Explosion>();

        levelBoundaries = new Bounds();
	}
	
	// Use this for initialization.
	protected virtual void Start () {
		currentLevel = LevelsList.GetLevel(GameManager.sector, GameManager.levelToLoad);
		
		GenerateLevel(currentLevel.levelStructure);

        Camera.main.GetComponent<CameraZoom>().AdjustToBounds(levelBoundaries);
	}
	
	protected virtual void GenerateLevel(string levelInfo) {
		// levelInfo needs at least 81 characters, one per cell, read row by row: character k goes
		// to column k % 9, row k / 9. Substring throws once the string runs out.
		Cells = new Cell[9,9];
		for(int jj = 0; jj < 9; jj++) {
			for(int ii = 0; ii < 9; ii++) {
				string tempCellType = levelInfo.Substring(0, 1);
				levelInfo = levelInfo.Substring(1);
				
				// Cell (ii, jj) is placed at x = ii - 4, z = 4 - jj, so cell (4,4) sits at the
				// origin and (0,0) at (-4, 0, 4).
				Cells[ii,jj] = Instantiate(GameManager.instance.cellPrefab, 
				                                new Vector3(((ii - 4)),0,((-jj+4))),
				                                Quaternion.identity) as Cell;
				Cells[ii,jj].name = "Cell-" + (ii+1) + "-" + (jj+1);
				Cells[ii,jj].gameObject.transform.parent = this.transform;
				
				Cells[ii,jj].SetType(tempCellType);
				Cells[ii,jj].coordinates = new Vector2(ii,jj);
				
			// Rotate cell by 90º to make it horizontal.
			// The rotation must be different than the level editor grid,
			// that's why it's done after the cell instantiation.
				Cells[ii, jj].transform.Rotate(Vector3.left, 90f);

                // Holes are left out of the bounds. The first other cell starts a 1-unit box and
                // each later one adds a 1.5-unit box: with cells only at x = -4 and x = 4 the
                // bounds span -4.5 to 4.75.
                if (Cells[ii, jj].cellType != CellTypes.HOLE)
                {
                    if (levelBoundaries.size == Vector3.zero)
                    {
                        levelBoundaries = new Bounds(Cells[ii, jj].transform.position, Vector3.one);
                    }
                    else
                    {
                        levelBoundaries.Encapsulate(new Bounds(Cells[ii, jj].transform.position, Vector3.one * 1.5f));
                    }
                }
					
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Logs the board as C# source for a GetLevelX method: nine quoted row strings listing each
	/// cell's CellTypes value as an integer, joined with +.
	/// </summary>
	public void PrintLevel() {
		// Inicio da leitura do nivel
		string lvl = "public static string GetLevelX()\n{\nstring lvl;\nlvl = ";
		
		for(int jj = 0; jj < 9; jj++) {
			lvl += "\"";
			for(int ii = 0; ii < 9; ii ++) {
				lvl += string.Empty + (int)Cells[ii, jj].cellType;
			}
			
			if(jj<8) {
				lvl += "\" +\n";
			} else { 
				lvl += "\";\n";
			}
		}
		
		// Fim da leitura do nivel
		lvl += "return lvl;\n}";
		
		print(lvl);
		
	}
	
	/// <summary>
	/// Previews a bomb's reach as a temporary selection: X-shaped when the bomb is rotated,
	/// plus-shaped otherwise. Non-bomb cells are ignored.
	/// </summary>
	public void OneTimeSelection(Vector2 coordinates) {
		if(Cells[(int)coordinates.x, (int)coordinates.y].cellType == CellTypes.BOMB) {
			if(Cells[(int)coordinates.x, (int)coordinates.y].bomb.isRotated) {
				SetSelectCellsInX(coordinates, true, true);
			}
			else {
				SetSelectCellsInPlus(coordinates, true, true);
			}
		}
	}
	
	
	
	public void SetSelectCell(Vector2 coordinates, bool selected) {
		Cells[(int)coordinates.x, (int)coordinates.y].SetSelected(selected, false);
	}
	
	public void SetSelectCellsInPlus(Vector2 coordinates, bool selected, bool tempSelection = false) {

		Vector3 t;
		// The temp flag travels in z as 1 or 0 because a coroutine started by name takes a single
		// argument.
		if(tempSelection) {
			t = new Vector3(coordinates.x, coordinates.y, 1);
		} else {
			t = new Vector3(coordinates.x, coordinates.y, 0);
		}
		
		
		// Deselecting first stops a running fill, which StopCoroutine by name can do because it
		// was started by name, then clears the arms at once.
		if(!selected) {
			StopCoroutine("SetSelectCellsTrueInPlusEnum");
			SetSelectCellsFalseInPlus(coordinates);
		}
		else {
			StartCoroutine("SetSelectCellsTrueInPlusEnum",t);
		}
		
	}
	
	public void SetSelectCellsInX(Vector2 coordinates, bool selected, bool tempSelection = false) {
		Vector3 t;
		if(tempSelection) {
			t = new Vector3(coordinates.x, coordinates.y, 1);
		} else {
			t = new Vector3(coordinates.x, coordinates.y, 0);
		}
		
		
		if(!selected) {
			StopCoroutine("SetSelectCellsTrueInXEnum");
			SetSelectCellsFalseInX(coordinates);
		}
		else {
			StartCoroutine("SetSelectCellsTrueInXEnum", t);
		}
	}
	
	/// <summary>
	/// Selects the centre, then every 0.1 s extends each of four arms by one cell. An arm passes
	/// through EMPTY and BLOCKED cells, selects and stops at any other non-hole cell, and stops
	/// before a HOLE without selecting it.
	/// </summary>
	private IEnumerator SetSelectCellsTrueInPlusEnum(Vector3 coordinatesAndTemp) {
		
		bool isTemp = coordinatesAndTemp.z == 1;
		
		bool selected = true;
		
		int x, x2, x1 = x2 = x = (int)coordinatesAndTemp.x;
        int y, y2, y1 = y2 = y = (int)coordinatesAndTemp.y;
		
		
		Cells[x,y].SetSelected(selected, isTemp);
		
		// An arm is ended by setting its index to the edge, so its next step falls outside 0..8
		// and is skipped. From (1,3) the right arm needs 7 steps, so the loop lasts about 0.7 s.
		while (x1 > 0 || x2 < 8 || y1 > 0 || y2 < 8)
		{
            if (selected)
            {
                yield return new WaitForSeconds(.1f);
            }
			x1--;
			if(x1 >= 0) {
				if (Cells[x1,y].cellType == CellTypes.EMPTY || Cells[x1,y].cellType == CellTypes.BLOCKED) {
					Cells[x1,y].SetSelected(selected, isTemp);
				} else if (Cells[x1,y].cellType != CellTypes.HOLE) {
					Cells[x1,y].SetSelected(selected, isTemp);
					x1 = 0;
				} else {
					x1 = 0;
				}
			}
			
			x2++;
			if(x2 <= 8) {
				if (Cells[x2,y].cellType == CellTypes.EMPTY || Cells[x2,y].cellType == CellTypes.BLOCKED) {
					Cells[x2,y].SetSelected(selected, isTemp);
				} else if (Cells[x2,y].cellType != CellTypes.HOLE) {
					Cells[x2,y].SetSelected(selected, isTemp);
					x2 = 8;
				} else {
					x2 = 8;
				}
			}
			
			y1--;
			if(y1 >= 0) {
				if (Cells[x,y1].cellType == CellTypes.EMPTY || Cells[x,y1].cellType == CellTypes.BLOCKED) {
					Cells[x,y1].SetSelected(selected, isTemp);
				} else if (Cells[x,y1].cellType != CellTypes.HOLE) {
					Cells[x,y1].SetSelected(selected, isTemp);
					y1 = 0;
				} else {
					y1 = 0;
				}
			}
			
			y2++;
			if(y2 <= 8) {
				if (Cells[x,y2].cellType == CellTypes.EMPTY || Cells[x,y2].cellType == CellTypes.BLOCKED) {
					Cells[x,y2].SetSelected(selected, isTemp);
				} else if (Cells[x,y2].cellType != CellTypes.HOLE) {
					Cells[x,y2].SetSelected(selected, isTemp);
					y2 = 8;
				} else {
					y2 = 8;
				}
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Same walk as the fill, but done in one call with no waits and clearing instead of selecting.
	/// </summary>
	private void SetSelectCellsFalseInPlus(Vector2 coordinates) {
		
		bool selected = false;
		
		int x, x2, x1 = x2 = x = (int)coordinates.x;
        int y, y2, y1 = y2 = y = (int)coordinates.y;

		Cells[x,y].SetSelected(selected, false);
		
		while (x1 > 0 || x2 < 8 || y1 > 0 || y2 < 8)
		{
			x1--;
			if(x1 >= 0) {
				if (Cells[x1,y].cellType == CellTypes.EMPTY || Cells[x1,y].cellType == CellTypes.BLOCKED) {
					Cells[x1,y].SetSelected(selected, false);
				} else if (Cells[x1,y].cellType != CellTypes.HOLE) {
					Cells[x1,y].SetSelected(selected, false);
					x1 = 0;
				} else {
					x1 = 0;
				}
			}
			
			x2++;
			if(x2 <= 8) {
				if (Cells[x2,y].cellType == CellTypes.EMPTY || Cells[x2,y].cellType == CellTypes.BLOCKED) {
					Cells[x2,y].SetSelected(selected, false);
				} else if (Cells[x2,y].cellType != CellTypes.HOLE) {
					Cells[x2,y].SetSelected(selected, false);
					x2 = 8;
				} else {
					x2 = 8;
				}
			}
			
			y1--;
			if(y1 >= 0) {
				if (Cells[x,y1].cellType == CellTypes.EMPTY || Cells[x,y1].cellType == CellTypes.BLOCKED) {
					Cells[x,y1].SetSelected(selected, false);
				} else if (Cells[x,y1].cellType != CellTypes.HOLE) {
					Cells[x,y1].SetSelected(selected, false);
					y1 = 0;
				} else {
					y1 = 0;
				}
			}
			
			y2++;
			if(y2 <= 8) {
				if (Cells[x,y2].cellType == CellTypes.EMPTY || Cells[x,y2].cellType == CellTypes.BLOCKED) {
					Cells[x,y2].SetSelected(selected, false);
				} else if (Cells[x,y2].cellType != CellTypes.HOLE) {
					Cells[x,y2].SetSelected(selected, false);
					y2 = 8;
				} else {
					y2 = 8;
				}
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Diagonal version of the plus fill: the arms step (-1,-1), (-1,+1), (+1,+1) and (+1,-1) with
	/// the same stop rules, one step per 0.1 s.
	/// </summary>
	private IEnumerator SetSelectCellsTrueInXEnum(Vector3 coordinatesAndTemp) {
		
		bool isTemp = coordinatesAndTemp.z == 1;
		
		bool selected = true;
		
		int x, x4, x3, x2, x1 = x2 = x3 = x4 = x = (int)coordinatesAndTemp.x;
        int y, y4, y3, y2, y1 = y2 = y3 = y4 = y = (int)coordinatesAndTemp.y;

		Cells[x,y].SetSelected(selected, isTemp);
		
		// A cell is only touched while both of its arm's indices are in range. The loop runs until
		// every index reaches its limit, so from (2,6) it takes 6 steps though the (-1,+1) arm
		// leaves the board after 2.
		while (x1 > 0 || x2 > 0 || x3 < 8 || x4 < 8
			|| y1 > 0 || y2 < 8 || y3 < 8 || y4 > 0)
		{
            if (selected)
            {
                yield return new WaitForSeconds(.1f);
            }
			
			x1--;
			y1--;
			if(x1 >= 0 && y1 >= 0) {
				if (Cells[x1,y1].cellType == CellTypes.EMPTY || Cells[x1,y1].cellType == CellTypes.BLOCKED) {
					Cells[x1,y1].SetSelected(selected, isTemp);
				} else if (Cells[x1,y1].cellType != CellTypes.HOLE) {
					Cells[x1,y1].SetSelected(selected, isTemp);
					y1 = x1 = 0;
				} else {
					y1 = x1 = 0;
				}
			}
			
			x2--;
			y2++;
			if(x2 >= 0 && y2 <= 8) {
				if (Cells[x2,y2].cellType == CellTypes.EMPTY || Cells[x2,y2].cellType == CellTypes.BLOCKED) {
					Cells[x2,y2].SetSelected(selected, isTemp);
				} else if (Cells[x2,y2].cellType != CellTypes.HOLE) {
					Cells[x2,y2].SetSelected(selected, isTemp);
					x2 = 0; y2 = 8;
				} else {
					x2 = 0; y2 = 8;
				}
			}
			
			x3++;
			y3++;
			if(x3 <= 8 && y3 <= 8) {
				if (Cells[x3,y3].cellType == CellTypes.EMPTY || Cells[x3,y3].cellType == CellTypes.BLOCKED) {
					Cells[x3,y3].SetSelected(selected, isTemp);
				} else if (Cells[x3,y3].cellType != CellTypes.HOLE) {
					Cells[x3,y3].SetSelected(selected, isTemp);
					x3 = y3 = 8;
				} else {
					x3 = y3 = 8;
				}
			}
			
			x4++;
			y4--;
			if(x4 <= 8 && y4 >= 0) {
				if (Cells[x4,y4].cellType == CellTypes.EMPTY || Cells[x4,y4].cellType == CellTypes.BLOCKED) {
					Cells[x4,y4].SetSelected(selected, isTemp);
				} else if (Cells[x4,y4].cellType != CellTypes.HOLE) {
					Cells[x4,y4].SetSelected(selected, isTemp);
					x4 = 8; y4 = 0;
				} else {
					x4 = 8; y4 = 0;
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Clears the four diagonals in one call, with the same stop rules as
	/// SetSelectCellsTrueInXEnum.
	/// </summary>
	private void SetSelectCellsFalseInX(Vector2 coordinates) {
		
		bool selected = false;
		
		int x, x4, x3, x2, x1 = x2 = x3 = x4 = x = (int)coordinates.x;
        int y, y4, y3, y2, y1 = y2 = y3 = y4 = y = (int)coordinates.y;
		
		Cells[x,y].SetSelected(selected, false);
		Cells[x,y].SetSelected(selected, false);
		
		while (x1 > 0 || x2 > 0 || x3 < 8 || x4 < 8
			|| y1 > 0 || y2 < 8 || y3 < 8 || y4 > 0)
		{
			x1--;
			y1--;
			if(x1 >= 0 && y1 >= 0) {
				if (Cells[x1,y1].cellType == CellTypes.EMPTY || Cells[x1,y1].cellType == CellTypes.BLOCKED) {
					Cells[x1,y1].SetSelected(selected, false);
				} else if (Cells[x1,y1].cellType != CellTypes.HOLE) {
					Cells[x1,y1].SetSelected(selected, false);
					y1 = x1 = 0;
				} else {
					y1 = x1 = 0;
				}
			}
			
			x2--;
			y2++;
			if(x2 >= 0 && y2 <= 8) {
				if (Cells[x2,y2].cellType == CellTypes.EMPTY || Cells[x2,y2].cellType == CellTypes.BLOCKED) {
					Cells[x2,y2].SetSelected(selected, false);
				} else if (Cells[x2,y2].cellType != CellTypes.HOLE) {
					Cells[x2,y2].SetSelected(selected, false);
					x2 = 0; y2 = 8;
				} else {
					x2 = 0; y2 = 8;
				}
			}
			
			x3++;
			y3++;
			if(x3 <= 8 && y3 <= 8) {
				if (Cells[x3,y3].cellType == CellTypes.EMPTY || Cells[x3,y3].cellType == CellTypes.BLOCKED) {
					Cells[x3,y3].SetSelected(selected, false);
				} else if (Cells[x3,y3].cellType != CellTypes.HOLE) {
					Cells[x3,y3].SetSelected(selected, false);
					x3 = y3 = 8;
				} else {
					x3 = y3 = 8;
				}
			}
			
			x4++;
			y4--;
			if(x4 <= 8 && y4 >= 0) {
				if (Cells[x4,y4].cellType == CellTypes.EMPTY || Cells[x4,y4].cellType == CellTypes.BLOCKED) {
					Cells[x4,y4].SetSelected(selected, false);
				} else if (Cells[x4,y4].cellType != CellTypes.HOLE) {
					Cells[x4,y4].SetSelected(selected, false);
					x4 = 8; y4 = 0;
				} else {
					x4 = 8; y4 = 0;
				}
			}
			
		}
		
	}	
	
	/// <summary>
	/// Seeds the chain with one Explosion of direction (0,0) on the cell the bomb has selected and
	/// runs the first step at once; later steps come from Invoke.
	/// </summary>
	public void StartExplosion(Bomb firstBomb) {
		GameManager.currentGameStatus = GameStatus.EXPLODING;
        GameManager.instance.openPause.SetActive(false);
		
		steps = 0;
		
		virusDestroyedThisStep = 0;
		
        explosions.Add(new Explosion(Cells[(int)firstBomb.currentlySelectedCell.coordinates.x, 
			                             (int)firstBomb.currentlySelectedCell.coordinates.y],
                                     new Vector2(0,0)));
		Explode();
	}
	
	/// <summary>
	/// Only queued here; Explode applies the change after every explosion of the step has moved.
	/// </summary>
	public void AddExplosion(Explosion exp) {
		explosionsToAdd.Add(exp);
	}
	
	public void RemoveExplosion(Explosion exp) {
		explosionsToRemove.Add(exp);
	}
	
	public void PreventExplosion(Explosion exp) {
		explosionsToPrevent.Add(exp);
	}
	
	
	
	/// <summary>
	/// Removals are applied before additions. An addition is dropped when a queued prevention or a
	/// current explosion has the same cell and direction, and accepted ones join explosions at
	/// once, so two identical additions leave one.
	/// </summary>
	private void Explode() {
		steps++;
		
		if(SetBombsAndStepsNumbers.instance != null) {
			SetBombsAndStepsNumbers.instance.SetSteps(steps);
		}
		
		
		
		foreach(Explosion exp in explosions) {
			exp.ExplodeAndMove();
		}
		
		foreach(Explosion exp in explosionsToRemove) {
			explosions.Remove(exp);
		}
		
		foreach(Explosion exp in explosionsToAdd) {
			bool prevented = false;
			foreach(Explosion expr in explosionsToPrevent) {
				if(exp.currentCell == expr.currentCell && exp.dir == expr.dir) {
					prevented = true;
					break;
				}
			}
			if(!prevented) {
				foreach(Explosion expr in explosions) {
					if(expr.currentCell == exp.currentCell && expr.dir == exp.dir) {
						prevented = true;
						break;
					}
				}
			}
			
			if(!prevented) {
				explosions.Add(exp);
			}
		}
		explosionsToAdd.Clear();
		explosionsToRemove.Clear();
		explosionsToPrevent.Clear();
		
		// The counter is only reset in StartExplosion and any hit ends the chain, so completion
		// needs every virus destroyed in the same step: with 3 viruses, hitting 2 in one step
		// restarts the level.
		if(virusDestroyedThisStep > 0) {
			ExplosionsEnded();
			if (virusDestroyedThisStep == Virus.totalVirusCount) {
                print("LevelCompleted");
				Invoke("LevelCompleted", 2f);
			} else {
                print("LevelFailed");
				Invoke("RestartCells", 2f);
			}
		} else {
			// The next step follows after 0.15 s while input is pressed, 0.5 s otherwise. With no
			// explosions left and no virus hit, the board restarts after 1 s.
			if(explosions.Count > 0) {
				if(GameManager.inputManager.IsPressing()) {
					Invoke("Explode", 0.15f);
				} else {
					Invoke("Explode", 0.5f);
				}
			} else {
                print("LevelFailed");
				ExplosionsEnded();
				Invoke("RestartCells", 1f);
			}
			
		}
		
        if (virusDestroyedThisStep == 0)
        {
            AudioManager.instance.ReproduceSound(GameSounds.Explosion);
        }
        else
        {
            AudioManager.instance.ReproduceSound(GameSounds.VirusExplosion);
        }
	}
	
	private void ExplosionsEnded() {
		print("Explosions Ended with " + Bomb.bombCount + " bombs in " + steps + " steps.");
		
		explosions.Clear();
		explosionsToAdd.Clear();
		explosionsToRemove.Clear();
		explosionsToPrevent.Clear();
	}
	
	/// <summary>
	/// True for an on-board cell of type EMPTY, BOMB, VIRUS or BLOCKED; coordinates outside 0..8
	/// and any other type, HOLE included, give false.
	/// </summary>
	public bool CanExplode(Vector2 cellCoordinates) {
		
		if(cellCoordinates.x < 0 || cellCoordinates.y < 0 || cellCoordinates.x > 8 || cellCoordinates.y > 8)
			return false;
		
		if(Cells[(int)cellCoordinates.x, (int)cellCoordinates.y].cellType == CellTypes.EMPTY
			|| Cells[(int)cellCoordinates.x, (int)cellCoordinates.y].cellType == CellTypes.BOMB
			|| Cells[(int)cellCoordinates.x, (int)cellCoordinates.y].cellType == CellTypes.VIRUS
			|| Cells[(int)cellCoordinates.x, (int)cellCoordinates.y].cellType == CellTypes.BLOCKED) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// No range check here, unlike CanExplode: coordinates are truncated to int and must lie in
	/// 0..8.
	/// </summary>
	public Cell GetCellIn(Vector2 coordinates) {
		return Cells[(int)coordinates.x, (int)coordinates.y];
	}
	
	public void VirusDestroyed() {
		virusDestroyedThisStep++;
	}
	
	/// <summary>
	/// Sets RESTARTING, switches the scanner object off and on so its components are re-enabled,
	/// hides the counters and plays the reset sound. The cells are restored by RestartAllCells,
	/// which Scanner.ResetAll calls.
	/// </summary>
	public void RestartCells() {
		GameManager.currentGameStatus = GameStatus.RESTARTING;
		GameManager.instance.scanner.SetActive(false);
		GameManager.instance.scanner.SetActive(true);
		
		if(SetBombsAndStepsNumbers.instance != null) {
			SetBombsAndStepsNumbers.instance.TurnOff();
		}
		
		AudioManager.instance.ReproduceSound(GameSounds.ScreenReset);
	}

    /// <summary>
    /// Restores each non-hole cell, destroying its bomb first when ResetLevel asked for it, then
    /// returns to SETUP_MODE and shows openPause and the counters again after 0.4 s.
    /// </summary>
    public void RestartAllCells()
    {
        for (int jj = 0; jj < 9; jj++)
        {
            for (int ii = 0; ii < 9; ii++)
            {
                if (Cells[ii, jj].cellType == CellTypes.HOLE)
                {
                    continue;
                }
                if (removeBombsOnRestart && Cells[ii, jj].cellType == CellTypes.BOMB)
                {
                    Cells[ii, jj].RemoveAndDestroyBomb();
                }
                Cells[ii, jj].RestoreCell();
            }
        }
        removeBombsOnRestart = false;
        Invoke("TurnOnGUI", .4f);
        GameManager.currentGameStatus = GameStatus.SETUP_MODE;
    }

    void TurnOnGUI()
    {
        GameManager.instance.openPause.SetActive(true);

        if (SetBombsAndStepsNumbers.instance != null)
        {
            SetBombsAndStepsNumbers.instance.TurnOn();
        }
    }

    /// <summary>
    /// Same restore path as a failed chain, except that placed bombs are removed too.
    /// </summary>
    public void ResetLevel()
    {
        removeBombsOnRestart = true;
        RestartCells();
    }
	
	/// <summary>
	/// Saves the bomb and step counts, deactivates the input manager and shows clearStage;
	/// TutorialLevel overrides this to skip saving.
	/// </summary>
	protected virtual void LevelCompleted() {
		
		GameManager.instance.Save(Bomb.bombCount, steps);

        print("Explosions Ended with " + Bomb.bombCount + " bombs in " + steps + " steps.");

        GameManager.inputManager.gameObject.SetActive(false);
        GameManager.instance.clearStage.SetActive(true);
        
        AudioManager.instance.SilenceMusic(true);

        if (SetBombsAndStepsNumbers.instance != null)
        {
            SetBombsAndStepsNumbers.instance.TurnOff();
        }

        AudioManager.instance.ReproduceSound(GameSounds.Fanfare);
	}
}
