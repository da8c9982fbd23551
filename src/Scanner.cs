/*
 * Lets the scanner object restore the cells of the level in GameManager.level.
 */
using UnityEngine;

public class Scanner : MonoBehaviour {
	
	public void ResetAll() {
		GameManager.level.RestartAllCells();
	}
}
