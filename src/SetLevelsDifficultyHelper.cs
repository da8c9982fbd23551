/*
 * A helper that shows one level as a draggable 9x9 preview. Each instance loads
 * LevelsList.GetLevel(3, count) using the static counter, moves one unit further along x and joins
 * the static list that MoveCamWithArrows sorts and prints. A press starts a drag that follows the
 * mouse until a click or until the pointer leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetLevelsDifficultyHelper : MonoBehaviour {

	private bool dragging = false;

	public GameObject grid;
	public PreviewLevelGridCell[,] previewCells;
	public GameObject gridCellPrefab;
	public string levelInfo;
	public static int count = 0;
	public static List<SetLevelsDifficultyHelper> list = new List<SetLevelsDifficultyHelper>();

	void Awake () 
	{
		CreateGrid();

		levelInfo = LevelsList.GetLevel(3, count).levelStructure;
		GeneratePreview(levelInfo, 0);
		// The counter spaces instances one unit apart, so the fifth instance sits at +4 on x.
		transform.position += new Vector3(count,0,0);
		list.Add (this);
		count++;
	}
	
	void CreateGrid() {
		previewCells = new PreviewLevelGridCell[9,9];
		for(int i = 0; i < 9; i++) {
			for(int j = 0; j < 9; j++) {
				previewCells[j,i] = (Instantiate(gridCellPrefab) as GameObject).GetComponent<PreviewLevelGridCell>();
				previewCells[j,i].gameObject.name = "CellPreview-" + (j+1) + "-" + (i+1);
				previewCells[j,i].gameObject.transform.parent = grid.transform;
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
				
				// Reads one character per cell, row by row; a string shorter than 81 characters
				// makes Substring throw.
				string actual_cell = levelInfo.Substring(0,1);
				levelInfo = levelInfo.Substring(1);
				
				previewCells[j,i].SetType(actual_cell);
			}
		}
	}

	#region INPUT
	void MouseDown() {
		StartDrag();
	}
	
	void MouseOut() {
		StopDrag();
	}
	
	void Clicked() {
		StopDrag();
	}
	
	private void StartDrag() {
		dragging = true;
	}
	
	private void StopDrag() {
		dragging = false;
	}

	void Update()
	{
		if(dragging)
		{
			// A z of 1 keeps the dragged object one unit in front of the main camera.
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,1));
			transform.position = p;
		}
	}
	#endregion
}
