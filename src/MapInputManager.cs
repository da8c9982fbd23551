/*
 * Turns raw input on the map into taps and drags. A press records the object under the finger.
 * Movement past a threshold becomes a drag, which clears that object and feeds scaled deltas to
 * MapCamera. A release without a drag sends "Clicked" to the recorded object, or closes the
 * preview when empty space was tapped. The isDragging flag is shared between the touch and mouse
 * paths and is cleared only in DragEnded.
 */
using UnityEngine;

public class MapInputManager : MonoBehaviour {
    bool onMobile;

    Vector3 startPositionOfClick;
    Vector3 lastPositionOfClick;
    bool isDragging;
    GameObject gameObjectClicked;

    MapCamera mapCamera;

	void Start () {
        mapCamera = GetComponent<MapCamera>();
        // Set unconditionally here, so Update always uses the touch path.
        onMobile = true;
	}
	
	void Update () {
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
        if (Input.GetMouseButtonDown(0))
        {
            gameObjectClicked = GetObjectInPosition(Input.mousePosition);
            lastPositionOfClick = startPositionOfClick = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            // IsDragging also starts the drag as a side effect once the threshold is crossed.
            if (IsDragging(Input.mousePosition))
            {
                Vector3 difference = Input.mousePosition - lastPositionOfClick;
                Drag(difference);
                lastPositionOfClick = Input.mousePosition;
            }
        }


        #region Mouse_Up

        if (Input.GetMouseButtonUp(0))
        {
            // After a drag this is true, so releasing a drag never counts as a tap.
            if (!IsDragging(Input.mousePosition))
            {
                if (gameObjectClicked != null)
                {
                    ClickedObject();
                }
                else
                {
                    if (PreviewLevelWindow.instance.isShowing)
                    {
                        PreviewLevelWindow.instance.Hide();
                        AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
                    }
                }
            }

            gameObjectClicked = null;
            if (isDragging)
            {
                DragEnded();
            }
        }

        #endregion

    }

    void DetectTouch()
    {
        // Only single-finger touches are handled; frames with two or more fingers are ignored.
        if (Input.touchCount == 1)
        {

            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                // A drag left open by a cancelled touch or a second finger ends before the new press.
                if (isDragging) DragEnded();
                gameObjectClicked = GetObjectInPosition(Input.GetTouch(0).position);
                lastPositionOfClick = startPositionOfClick = Input.GetTouch(0).position;
            }
        }

        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (IsDragging(Input.GetTouch(0).position))
                {
                    Vector3 difference = (Vector3)Input.GetTouch(0).position - lastPositionOfClick;
                    Drag(difference);
                    lastPositionOfClick = Input.GetTouch(0).position;
                }
            }
        }

        if (Input.touchCount == 1)
        {
            // A tap hides the preview when it hits nothing, matching the mouse release.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (!IsDragging(Input.GetTouch(0).position))
                {
                    if (gameObjectClicked != null)
                    {
                        ClickedObject();
                    }
                    else
                    {
                        if (PreviewLevelWindow.instance.isShowing)
                        {
                            PreviewLevelWindow.instance.Hide();
                            AudioManager.instance.ReproduceSound(MenuSounds.GenericButton);
                        }
                    }
                }

                gameObjectClicked = null;
                if (isDragging)
                {
                    DragEnded();
                }
            }
        }
    }

    /// <summary>
    /// The squared distance from the press point is compared to half the screen width. For example,
    /// a width of 1080 gives 540, which is about 23 pixels. Once set, the flag stays true until
    /// DragEnded.
    /// </summary>
    bool IsDragging(Vector3 curScreenPoint)
    {
        if (isDragging)
        {
            return true;
        }

  
        if ( (startPositionOfClick - curScreenPoint).sqrMagnitude > Screen.width * .5f )
        {
            isDragging = true;
            DragStarted();
        }
        
        
        return isDragging;
    }

    GameObject GetObjectInPosition(Vector3 curScreenPoint)
    {
        RaycastHit hit;

        // Hits farther than 50 units count as empty space.
        if (Physics.Raycast(camera.ScreenPointToRay(curScreenPoint), out hit, 50))
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    void ClickedObject()
    {


        gameObjectClicked.SendMessage("Clicked", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Dropping the pressed object ensures a drag cannot also deliver a click.
    /// </summary>
    void DragStarted()
    {
        gameObjectClicked = null;
        mapCamera.DragStarted();
    }

    void Drag(Vector3 difference )
    {

        // Touch moves 200 pixels per world unit and the mouse 100, so a 50-pixel swipe moves 0.25
        // or 0.5 units.
        if (onMobile)
        {
            difference /= 200;
        }
        else
        {
            difference /= 100;
        }
        
        mapCamera.Drag(difference);
    }

    void DragEnded()
    {

        mapCamera.DragEnded();
        isDragging = false;
    }

    /// <summary>
    /// Lets other code choose which object receives "Clicked" on the next tap release.
    /// </summary>
    public void SetGameObject(GameObject go)
    {
        gameObjectClicked = go;
    }
}
