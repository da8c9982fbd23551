/*
 * A counter-rotating HUD icon that stores its position statically. Starting a drag hands input to
 * the assigned detonator rather than spawning a new one.
 */
using UnityEngine;

public class DetonatorHUD : MonoBehaviour {

	public Detonator detonator;
	public static Vector3 detonatorHUDposition;

	void Awake()
	{
		detonatorHUDposition = transform.position;
	}

	void Update () {
		transform.Rotate(new Vector3(0, -50 * Time.deltaTime, 0));
	}

	public void Clicked()
	{
		print ("Drag and drop to detonate a bomb");
	}

	public void StartDrag(Vector3 curScreenPoint)
	{
		GameManager.inputManager.ChangeGameobject (detonator.gameObject);
	}
}
