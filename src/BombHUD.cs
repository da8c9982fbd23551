/*
 * A HUD icon that spins and stores its starting position in a static field. When a drag begins, it
 * spawns a bomb at its own position and hands input over to that bomb.
 */
using UnityEngine;

public class BombHUD : MonoBehaviour {

	public Bomb bombPrefab;
	public static Vector3 bombHUDposition;

	void Awake()
	{
		bombHUDposition = transform.position;
	}

	void Update () {
		transform.Rotate(new Vector3(0,50 * Time.deltaTime, 0));
	}

	public void Clicked()
	{
		print ("Drag and drop to put a bomb");
	}

	public void StartDrag(Vector3 curScreenPoint)
	{
		// This fixed depth becomes the drag point's z.
		curScreenPoint.z = 9.955f;
		Bomb bomb = (Bomb)Instantiate(bombPrefab);
		bomb.transform.position = transform.position;
		bomb.StartDrag(curScreenPoint);
		GameManager.inputManager.ChangeGameobject (bomb.gameObject);
	}
}
