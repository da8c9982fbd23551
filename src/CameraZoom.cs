/*
 * Frames the camera on a level. AdjustToBounds aims at the origin and shifts by the horizontal
 * centre of the bounds. It then backs the camera out one unit at a time until every frustum plane
 * holds both corners of the bounds at ground level, and stores that position in originalPosition.
 * ZoomAt and ReleaseZoom only set the zoom target and flag.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	private Vector3 originalPosition;
	
	
	private GameObject zoomedObject;
	private bool zoom = false;
	
	void Awake()
	{
		originalPosition = transform.position;
	}
	
	private Vector3 TruncateToLevelBoundary(Vector3 pos, Bounds boundaries)
	{
		// x is the margin applied to the x edges and y the margin applied to the z edges.
		float x = 1;
		float y = 5;
		
		if(pos.x>boundaries.max.x-x)
		{
			pos.x = boundaries.max.x-x;
		}
		else if (pos.x<boundaries.min.x+x)
		{
			pos.x = boundaries.min.x+x;
		}
		if(pos.z>boundaries.max.z-y)
		{
			pos.z = boundaries.max.z-y;
		}
		else if (pos.z<boundaries.min.z-y)
		{
			pos.z = boundaries.min.z-y;
		}
		return pos;
	}
	
	public void ZoomAt(GameObject go)
	{
		zoom = true;
		zoomedObject = go;
	}
	
	public void ReleaseZoom()
	{
		zoom = false;
	}
	
	public void AdjustToBounds(Bounds bounds)
	{
		Camera cam = GetComponent<Camera>();
		transform.LookAt(Vector3.zero);
		Vector3 pos = bounds.center;
		pos.y = 0;
		transform.position+=pos;
		
		// Starts 5 units closer, so the loop below backs out to the first distance that fits.
		transform.Translate(Vector3.forward * 5);
		
		bool ok = false;
		
		Plane[] planes;
				
		while(!ok)
		{
			planes = GeometryUtility.CalculateFrustumPlanes(cam);
			
			// If any plane fails either corner, the camera moves back one unit and the check
			// restarts; ok stays true only when all planes pass both corners.
			foreach(Plane plane in planes)
			{
				if(plane.GetSide(new Vector3(bounds.min.x, 0, bounds.min.z)))
				{
					if(plane.GetSide(new Vector3(bounds.max.x, 0, bounds.max.z)))
					{
						ok = true;
						continue;
					}
				}
				ok = false;
				transform.Translate(Vector3.forward * -1);
				
				break;
			}
		}
		
		
		// With ads enabled, outside the tutorial scene, the camera moves one unit up and one unit
		// back from the fitted spot.
		if( ApplicationManager.instance.AdsEnabled 
			&& Application.loadedLevelName != "TutorialLevel" )
		{
			transform.position += new Vector3(0, 1, -1);
		}
		
		
		originalPosition = transform.position;
		
	}
}
