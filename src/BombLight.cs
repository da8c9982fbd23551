/*
 * Turns this object's MeshRenderer on or off, fetching it once on first use.
 */
using UnityEngine;

public class BombLight : MonoBehaviour {

	private MeshRenderer mr;
	
	public void TurnOn()
	{
		if(mr == null) mr = GetComponent<MeshRenderer>();
		mr.enabled = true;
	}
	
	public void TurnOff()
	{
		if(mr == null) mr = GetComponent<MeshRenderer>();
		mr.enabled = false;
	}
	
}
