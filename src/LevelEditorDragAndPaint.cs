/*
 * Lets the level editor paint by dragging. While the left button is held, it raycasts from the
 * cursor each frame and sends "Clicked" once to each new object it enters.
 */
using UnityEngine;

public class LevelEditorDragAndPaint : MonoBehaviour {
    private GameObject curGameObj;


	void Update () {
        if (!Input.GetMouseButton(0))
        {
            // Forgetting the object on release lets the next press click the same cell again.
            curGameObj = null;
            return;
        }
        Vector3 mousePosition = Input.mousePosition;

        RaycastHit hit;

        // The ray reaches only 15 units; objects farther away are never hit.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out hit, 15))
        {
            if (curGameObj != hit.collider.gameObject)
            {
                curGameObj = hit.collider.gameObject;
                HoverWhileClicking();
            }
        }
    
    }

    void HoverWhileClicking()
    {
        curGameObj.SendMessage("Clicked", SendMessageOptions.DontRequireReceiver);
    }
}
