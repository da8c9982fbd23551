/*
 * Moves the map camera by easing it toward a clamped desired position each frame. Clicks set that
 * position through MoveTo or TeleportTo, and MapInputManager's drag calls set it during drags,
 * where a released drag keeps coasting. Target points are converted so that the ground under the
 * screen centre lands on them. Past x = 27.9 it also fades the main music.
 */
using UnityEngine;

public class MapCamera : MonoBehaviour {

    Vector3 target;
    /// <summary>
    /// This is the point the camera eases toward. It is clamped each frame before the move, so only
    /// this, not the transform directly, is kept in bounds.
    /// </summary>
    Vector3 desiredPosition;

    Vector3 startingDragPoint;
    Vector3 lastValue;
    bool isDragging;

    float speed = 4;

    /// <summary>
    /// maxX starts at 6.6 and is raised through SetXLimits as sectors open; the other limits are
    /// fixed.
    /// </summary>
    float minX = -4;
    float maxX = 6.6f;
    float minZ = -5;
    float maxZ = 2;

	void Start () {


	}

    public void MoveTo(Vector3 newDesiredPosition)
    {

        target = newDesiredPosition;
        desiredPosition = GetTransformedCoordinates(newDesiredPosition);
       
    }

    /// <summary>
    /// Sets the position immediately, so the camera does not ease into place.
    /// </summary>
    public void TeleportTo(Vector3 newDesiredPosition)
    {
        target = newDesiredPosition;
        transform.position = desiredPosition = GetTransformedCoordinates(newDesiredPosition);

    }

    void Update()
    {
        ClampToBoundaries();

        // Coasting after release: the last drag delta shrinks to 90% each frame and keeps pushing.
        // A delta of length 1 falls under 0.1 after 22 frames and is then zeroed. Scale also
        // clears z.
        if( !isDragging && lastValue != Vector3.zero)
        {
            lastValue.Scale( new Vector3( .9f, .9f, 0));
            desiredPosition = new Vector3(desiredPosition.x - lastValue.x, startingDragPoint.y, desiredPosition.z - lastValue.y);

            if( lastValue.magnitude < .1f)
            {
                lastValue = Vector3.zero;
            }
        }
        // Each frame the camera moves speed × deltaTime of the remaining distance, so at 60 fps it
        // covers about 6.7% of the gap per frame.
        Vector3 velocity = (desiredPosition - transform.position) * speed * Time.deltaTime;
        transform.position += velocity;

        if (transform.position.x > 27.9f)
        {
            // Volume falls linearly from 1 at x = 27.9 to 0 at x = 37; for example, x = 32.45
            // gives 0.5.
            AudioManager.instance.SetMainMusicVolume(Mathf.InverseLerp(37, 27.9f, transform.position.x));
        }
        else
        {
            AudioManager.instance.SetMainMusicVolume(1);
        }


    }

    public void DragStarted()
    {
        isDragging = true;
        // Anchoring the desired position to the current one stops a jump toward a stale target;
        // the starting y is reused for every drag step.
        startingDragPoint = desiredPosition = transform.position;
    }

    public void Drag( Vector3 value)
    {
        lastValue = value;
        // Screen x moves world x and screen y moves world z. Both are subtracted, so the map
        // follows the finger.
        desiredPosition = new Vector3( desiredPosition.x - value.x, startingDragPoint.y, desiredPosition.z - value.y);
    }

    public void DragEnded()
    {
        isDragging = false;
    }

    /// <summary>
    /// Finds where the screen-centre ray hits the y = 0 plane and shifts the camera by (target −
    /// hit) + (0,0,0.5), so the centre then looks 0.5 units past the target on z. If the ray
    /// misses, the target is returned with only y replaced.
    /// </summary>
    Vector3 GetTransformedCoordinates(Vector3 coordinates)
    {
        Ray ray = camera.ScreenPointToRay(new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, 0));
        Plane plane = new Plane(Vector3.up, new Vector3(0, 0, 0));
        float dist = 0;
        if (plane.Raycast(ray, out dist))
        {
            coordinates = transform.position - (ray.GetPoint(dist) - coordinates + new Vector3(0, 0, -.5f));
        }
        coordinates.y = transform.position.y;

        return coordinates;

    }

    /// <summary>
    /// Returns the ground point under the screen centre with y set to the camera's height, or (0,
    /// height, 0) if the ray misses the plane.
    /// </summary>
    Vector3 GetCameraTransformedCoordinates()
    {
        Vector3 v = Vector3.zero;

        Ray ray = camera.ScreenPointToRay(new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, 0));
        Plane plane = new Plane(Vector3.up, new Vector3(0, 0, 0));

        float dist = 0;
        if (plane.Raycast(ray, out dist))
        {
            v = ray.GetPoint(dist);
            
        }

        v.y = transform.position.y;

        return v;
    }

    /// <summary>
    /// Returns the ground point under the screen centre moved 1.5 units toward −z, or zero when
    /// there is no hit.
    /// </summary>
    Vector3 GetPointOfCamera()
    {
        Ray ray = camera.ScreenPointToRay(new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, 0));
        Plane plane = new Plane(Vector3.up, new Vector3(0, 0, 0));

        float dist = 0;
        if (plane.Raycast(ray, out dist))
        {
            return ray.GetPoint(dist) + new Vector3(0,0,-1.5f);
        }
        return Vector3.zero;
    }

    void ClampToBoundaries()
    {
        if (desiredPosition.x > maxX)
        {
            desiredPosition.x = maxX;
        }

        if (desiredPosition.x < minX)
        {
            desiredPosition.x = minX;
        }

        if (desiredPosition.z > maxZ)
        {
            desiredPosition.z = maxZ;
        }

        if (desiredPosition.z < minZ)
        {
            desiredPosition.z = minZ;

        }
    }

    /// <summary>
    /// Only the right-hand bound changes; a lower value pulls the camera back through the per-frame
    /// clamp.
    /// </summary>
    public void SetXLimits( float limit)
    {
        maxX = limit;
    }
}
