/*
 * Snaps its object to a screen anchor at Start, then removes this component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SnapToBorder : MonoBehaviour {

	public CameraBorders border;
	public Camera cam;
	public Vector3 offset;

	void Start () {
		if(cam != null) {
			gameObject.SnapToBorder (border, cam, offset);
			Destroy (this);
		}
	}
}
