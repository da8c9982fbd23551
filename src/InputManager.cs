/*
 * Turns the first touch, or the left mouse button, into gesture messages sent with SendMessage to
 * whichever collider a ray from the press point hits. Update polls every frame. A press picks the
 * object and sends StartClick. Movement past a distance threshold sends StartDrag, then Dragging
 * each frame, and staying still past 0.2 seconds sends HoldStart. Lifting sends Released after a
 * drag, or Clicked if the press became neither a drag nor a hold, and then EndClick. Receivers
 * need no handlers, because every message uses DontRequireReceiver.
 */
using UnityEngine;

public class InputManager : MonoBehaviour 
{
	/// <summary>
	/// Start sets this to true and nothing in this class changes it, so Update always takes the
	/// touch path.
	/// </summary>
	private bool onMobile;
    [HideInInspector]
    public bool isDragging = false;//Is the gameobject dragging?
    [HideInInspector]
    public bool isHolding = false;//Is the gameobject being held?
    /// <summary>
    /// The time and screen point of the press, used as the baselines for the hold and drag
    /// thresholds.
    /// </summary>
    private float timeOfClick;
    private Vector3 positionOfClick;
    private GameObject gameObjectClicked;
	
	void Awake()
	{
		GameManager.inputManager = this;
	}
	
	/// <summary>
	/// Clears the gesture so that a press interrupted by disabling does not resume when the
	/// component is re-enabled.
	/// </summary>
	void OnDisable()
    {
        isHolding = false;
        isDragging = false;
        gameObjectClicked = null;
    }
	
	void Start()
	{
		onMobile = true;
	}

	void Update()
	{
		if (onMobile)
        {
            DetectTouch();
        }
        else
        {
            DetectMouse();
        }
	}

	void DetectMouse()
	{
		if(Input.GetMouseButtonDown(0))
		{
			gameObjectClicked = ObjectClicked(Input.mousePosition);
            if (gameObjectClicked != null)
                StartClick();
        }
        if (gameObjectClicked != null)
		{
            
			if(Input.GetMouseButton(0))
			{
				if(IsDragging(Input.mousePosition))
                {
                    DraggingObject(Input.mousePosition);
                }
                else
                {
                    IsHolding(Input.mousePosition);
                }
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				if(IsDragging(Input.mousePosition))
				{
					isDragging = false;
                    ReleasedObject(Input.mousePosition);
				}
                else if (!isHolding)
                {
                    ClickedObject();
                }
                isHolding = false;
                EndClick();
			}
		}
	}

	void DetectTouch()
	{
		// If there is one touch...
		if(Input.touchCount > 0)
		{
			// If the finger is on the screen...
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// A new touch while a drag is still marked active sends Released to the old object
				// first, so that object is not left mid-drag.
				if(isDragging && gameObjectClicked != null)
				{
                    ReleasedObject(Input.GetTouch(0).position);
				}
				
				gameObjectClicked = ObjectClicked(Input.GetTouch(0).position);
	            if (gameObjectClicked != null)
	                StartClick();
			}
		}
        
        if (gameObjectClicked != null)
		{
            // If there is one touch...
			if(Input.touchCount > 0)
			{
				// If the finger is on the screen...
				if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					if(IsDragging(Input.GetTouch(0).position))
                    {
                        DraggingObject(Input.GetTouch(0).position);
                    }
                    else
                    {
                        IsHolding(Input.GetTouch(0).position);
                    }
				}
			}
			
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// A release still counts as a drag if the final point alone crosses the
					// threshold. In that case IsDragging starts the drag here, sending StartDrag
					// just before Released.
					if(IsDragging(Input.GetTouch(0).position))
					{
						isDragging = false;
                        ReleasedObject(Input.GetTouch(0).position);
					}
                    else if (!isHolding)
                    {
                        ClickedObject();
                    }
                    isHolding = false;
                    EndClick();
				}
			}
		}
	}

	GameObject ObjectClicked(Vector3 curScreenPoint)
	{
        isDragging = false;
        timeOfClick = Time.time;
        positionOfClick = curScreenPoint;

        RaycastHit hit;
		// Only colliders within 30 units along the ray can be picked.
		if(Physics.Raycast(Camera.main.ScreenPointToRay(curScreenPoint), out hit, 30))
			return hit.collider.gameObject;
		
		return null;
	}
	
	bool IsDragging(Vector3 curScreenPoint)
	{
        if (isDragging == true)
        {
            return true;
        }

        // The squared pixel distance is compared with half the screen width. On an 800-pixel-wide
        // screen the limit is 400, so a move of just over 20 pixels starts a drag.
        if ((positionOfClick - curScreenPoint).sqrMagnitude > Screen.width * .5f)// Moving the finger
		{
			StartDrag(curScreenPoint);
			// Once set, the flag stays true until release or the next press, so StartDrag is sent
			// once per gesture.
			isDragging = true;
		}
        return isDragging;
    }

    bool IsHolding(Vector3 curScreenPoint)
    {
        if (isHolding == true)
        {
            return true;
        }

        // For example, a press at 1.0 s that is not yet dragging at 1.25 s sends HoldStart once;
        // later frames return early.
        if (Time.time - timeOfClick > .2f)// Holding the finger
        {
            HoldStart(curScreenPoint);
            isHolding = true;
        }
        return isHolding;
    }

	/// <summary>
	/// On touch, a first touch in the Canceled phase still counts as pressing. Only Ended, or no
	/// touch at all, gives false.
	/// </summary>
	public bool IsPressing()
	{
		if(onMobile)
		{
			if(Input.touchCount > 0)
			{
				// If the finger has left the screen...
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		else
		{
			if(Input.GetMouseButton(0))
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Lets a receiver hand the gesture to another object; null ends delivery, which is why
	/// Dragging, Released and EndClick check for null.
	/// </summary>
	public void ChangeGameobject(GameObject newGameObject)
	{
		gameObjectClicked = newGameObject;
	}
	
	void StartDrag(Vector3 curScreenPoint)
	{
		gameObjectClicked.SendMessage("StartDrag", curScreenPoint, SendMessageOptions.DontRequireReceiver);
	}

	void DraggingObject(Vector3 curScreenPoint)
	{
		if (gameObjectClicked != null)
			gameObjectClicked.SendMessage("Dragging", curScreenPoint, SendMessageOptions.DontRequireReceiver);
	}
	
	void ReleasedObject(Vector3 curScreenPoint)
	{
		if (gameObjectClicked != null)
			gameObjectClicked.SendMessage("Released", curScreenPoint, SendMessageOptions.DontRequireReceiver);
	}
	
	void HoldStart(Vector3 curScreenPoint)
	{
		gameObjectClicked.SendMessage("HoldStart", curScreenPoint, SendMessageOptions.DontRequireReceiver);
	}
    
    void ClickedObject()
    {
        gameObjectClicked.SendMessage("Clicked", SendMessageOptions.DontRequireReceiver);
    }
    
    void StartClick()
    {
        gameObjectClicked.SendMessage("StartClick", SendMessageOptions.DontRequireReceiver);
    }

    void EndClick()
    {
        if (gameObjectClicked != null)
            gameObjectClicked.SendMessage("EndClick", SendMessageOptions.DontRequireReceiver);
    }
}
