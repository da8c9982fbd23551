/*
 * Labels this object's TextMesh with the device identifier's last ten characters, uppercased.
 */
using UnityEngine;

public class UniqueID : MonoBehaviour {

	// Use this for initialization
	void Start () {
        string tempID = SystemInfo.deviceUniqueIdentifier;

        // Max with zero keeps identifiers shorter than ten characters whole.
        GetComponent<TextMesh>().text = "ID: " + tempID.ToUpper().Substring(Mathf.Max(0, tempID.Length - 10));
	}
}
