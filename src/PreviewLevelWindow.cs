/*
 * A singleton popup that previews a map level. Awake builds a fixed 9x9 grid of preview cells and
 * hides the window. Show picks tutorial, portal or normal content by the level's exact runtime
 * type; for normal levels it fills the grid from the level string and lights the award glows.
 * While the window is shown, LateUpdate keeps it pinned next to the level on screen.
 */
using UnityEngine;

public class PreviewLevelWindow : MonoBehaviour {
	
	#region PUBLIC_MEMBERS
	[HideInInspector]
	public LevelMap levelMap;
	[HideInInspector]
	public bool isShowing;
	public Vector3 offset;
	
	public Camera previewLevelWindowCamera;
	public GameObject bombsGlow;
	public GameObject stepsGlow;

	public GameObject grid;
	public PreviewLevelGridCell[,] previewCells;
	public GameObject gridCellPrefab;

	public GameObject tutorialElements;
	public GameObject normalLevelElements;
	public GameObject portalElements;

	public static PreviewLevelWindow instance;
	#endregion
	
	
	#region UnityMethods
	/// <summary>
	/// CreateGrid must run before Hide deactivates the object, so the grid exists before any Show
	/// call.
	/// </summary>
	void Awake() {
		instance = this;
		CreateGrid();
		Hide();
	}

	void CreateGrid() {
		previewCells = new PreviewLevelGridCell[9,9];
		for(int i = 0; i < 9; i++) {
			for(int j = 0; j < 9; j++) {
				previewCells[j,i] = (Instantiate(gridCellPrefab) as GameObject).GetComponent<PreviewLevelGridCell>();
				previewCells[j,i].gameObject.name = "CellPreview-" + (j+1) + "-" + (i+1);
				previewCells[j,i].gameObject.transform.parent = grid.transform;
				// Cells sit 0.08 units apart and rows go down the negative y axis, so the ninth
				// cell lies 0.64 units from the first.
				previewCells[j,i].gameObject.transform.localPosition = new Vector3 (j * .08f,-i * .08f,0);
			}
		}
	}
	
	void GeneratePreview(string levelInfo, int sector)
	{
		for (int i = 0; i < 9; i++) {
			for(int j = 0; j < 9; j++)
			{
				previewCells[j,i].SetSector(sector);
				
				// One character is consumed per cell, row by row. Index 0 fills the top-left cell
				// and index 9 starts the second row. A string shorter than 81 characters makes
				// Substring throw.
				string actual_cell = levelInfo.Substring(0,1);
				levelInfo = levelInfo.Substring(1);
				
				previewCells[j,i].SetType(actual_cell);
			}
		}
	}
	#endregion
	
	
	#region PUBLIC_METHODS
	
	public void Show(LevelMap levelMap) {
		// Creates a new preview panel
		if(isShowing) {Hide();}
		
		isShowing = true;
		this.levelMap = levelMap;

		//tutorial level
		if(this.levelMap.GetType() == typeof(LevelMapTutorial))
		{
			tutorialElements.SetActive(true);
			normalLevelElements.SetActive(false);
			portalElements.SetActive(false);
			gameObject.SetActive(true);
		}
		//portal level
		else if(this.levelMap.GetType() == typeof(PortalLevelMap))
		{
			tutorialElements.SetActive(false);
			normalLevelElements.SetActive(false);
			portalElements.SetActive(true);
			gameObject.SetActive(true);
		}
		else
		{
			tutorialElements.SetActive(false);
			normalLevelElements.SetActive(true);
			portalElements.SetActive(false);

			GeneratePreview(levelMap.GetLevelInfo(),levelMap.sector);
			
			// Enables/Disables the awards glow
			if(this.levelMap.status == LevelMapStatus.COMPLETED_ALL) {
				stepsGlow.SetActive(true);
				bombsGlow.SetActive(true);
			}
			else if(this.levelMap.status == LevelMapStatus.COMPLETED_WITH_BOMBS) {
				bombsGlow.SetActive(true);
			}
			else if(this.levelMap.status == LevelMapStatus.COMPLETED_WITH_STEPS) {
				stepsGlow.SetActive(true);
			}
			gameObject.SetActive(true);
		}
	}
	
	public void Hide() {
		// Hides the preview panel
		isShowing = false;
		levelMap = null;
		stepsGlow.SetActive(false);
		bombsGlow.SetActive(false);
		
		gameObject.SetActive(false);
	}
	
	#endregion
	

	void LateUpdate()
	{
		if(isShowing)
		{
			// Projects the level's world point to screen pixels through the main camera, then back
			// into the world through the preview camera at distance 2.
			Vector3 pos = Camera.main.WorldToScreenPoint(levelMap.transform.position + offset);
			pos.z = 2;
			pos = previewLevelWindowCamera.ScreenToWorldPoint(pos);
			transform.position = pos;
		}
	}

	void MouseDown()
	{
		Camera.main.GetComponent<MapInputManager>().SetGameObject(levelMap.gameObject);
	}
}
