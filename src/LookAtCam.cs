/*
 * Turns the object once at start to face the main camera; TurnOff hides it after the current frame
 * finishes.
 */
using System.Collections;
using UnityEngine;

public class LookAtCam : MonoBehaviour 
{
	void Start()
	{
		transform.LookAt(Camera.main.transform);
	}
	
	public void TurnOff()
	{
		StartCoroutine(WaitDisable());
	}
	
	IEnumerator WaitDisable()
	{
		yield return new WaitForEndOfFrame();
		
		gameObject.SetActive(false);
	}
}
