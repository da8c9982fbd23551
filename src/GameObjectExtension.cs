/*
 * Places a GameObject at one of nine screen anchors. It picks the anchor's pixel coordinates,
 * converts them to world space through the given camera, keeps the object's original z and then
 * adds the offset.
 */
using UnityEngine;

public static class GameObjectExtension {

	static public void SnapToBorder(this GameObject go, CameraBorders border, Camera cam , Vector3 offset) {
		Vector3 c;
		c = new Vector3 ();

		switch (border) {
			case CameraBorders.TOP_LEFT:
				c.x = 0;
				c.y = Screen.height;
				break;
				
			case CameraBorders.TOP_CENTER:
				// Screen.width is an int, so the half rounds down: a width of 1081 gives x = 540.
				c.x = Screen.width/2;
				c.y = Screen.height;
				break;
				
			case CameraBorders.TOP_RIGHT:
				c.x = Screen.width;
				c.y = Screen.height;
				break;
				
			case CameraBorders.MID_LEFT:
				c.x = 0;
				c.y = Screen.height/2;
				break;
				
			case CameraBorders.MID_CENTER:
				c.x = Screen.width/2;
				c.y = Screen.height/2;
				break;
				
			case CameraBorders.MID_RIGHT:
				c.x = Screen.width;
				c.y = Screen.height/2;
				break;
				
			case CameraBorders.BOT_LEFT:
				c.x = 0;
				c.y = 0;
				break;
				
			case CameraBorders.BOT_CENTER:
				c.x = Screen.width/2;
				c.y = 0;
				break;
				
			case CameraBorders.BOT_RIGHT:
				c.x = Screen.width;
				c.y = 0;
				break;
		}

		float originalZ = go.transform.position.z;
		
		// The object's z is passed as the depth to ScreenToWorldPoint, and the result's z is then
		// replaced by the original z.
		c.z = go.transform.position.z;
		Vector3 p = cam.ScreenToWorldPoint(c);
		
		go.transform.position = new Vector3(p.x, p.y, originalZ);

		go.transform.position += offset;

	}
}
