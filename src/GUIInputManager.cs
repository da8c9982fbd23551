/*
 * Turns touch or mouse input into MouseDown, MouseOut and Clicked messages sent to the object
 * under the pointer. A press records the object hit by a raycast from this object's camera.
 * Dragging off that object sends MouseOut and drops it, so the release no longer clicks. Releasing
 * over it sends Clicked. Start sets onMobile to true, so Update follows only the first touch.
 */
using UnityEngine;

public class GUIInputManager : MonoBehaviour
{
	bool onMobile;
	GameObject gameObjectClicked;
	
	void Start()
	{
        onMobile = true;
	}
	
	void Update()
	{
		if(onMobile)DetectTouch();
		else DetectMouse();
	}
	
	void DetectMouse()
	{
		if(Input.GetMouseButtonDown(0))
		{
			gameObjectClicked = GetObjectInPosition(Input.mousePosition);
			if(gameObjectClicked != null)MouseDown();
			else return;
		}
		
		if(gameObjectClicked != null)
		{
			if(Input.GetMouseButton(0) && GetObjectInPosition(Input.mousePosition) != gameObjectClicked)
			{
				MouseOut();
				gameObjectClicked = null;
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				ClickedObject();
				gameObjectClicked = null;
			}
		}
	}
	
	void DetectTouch()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				gameObjectClicked = GetObjectInPosition(Input.GetTouch(0).position);
				if(gameObjectClicked != null)MouseDown();
				else return;
			}
		}
		
		if(gameObjectClicked != null)
		{
			if(Input.touchCount > 0)
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
					if(GetObjectInPosition(Input.GetTouch(0).position) != gameObjectClicked)
				{
					MouseOut();
					gameObjectClicked = null;
				}
			
			if(Input.touchCount > 0)
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				ClickedObject();
				gameObjectClicked = null;
			}
		}
	}
	
	GameObject GetObjectInPosition(Vector3 curScreenPoint)
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = camera.ScreenPointToRay(curScreenPoint);
	    // Hits only colliders within 50 units along the ray. A miss returns null, which makes a
	    // press do nothing.
	    if(Physics.Raycast(ray, out hit, 50)) return hit.collider.gameObject;
		return null;
	}
	
	void MouseDown()
	{
		// DontRequireReceiver lets an object without a handler ignore the message instead of
		// logging an error.
		gameObjectClicked.SendMessage("MouseDown", SendMessageOptions.DontRequireReceiver);
	}
	
	void MouseOut()
	{
		gameObjectClicked.SendMessage("MouseOut", SendMessageOptions.DontRequireReceiver);
	}
	
	void ClickedObject()
	{
		gameObjectClicked.SendMessage("Clicked", SendMessageOptions.DontRequireReceiver);
	}
}
