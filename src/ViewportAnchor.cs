/*
 * Places the object at a viewport position of the given camera, once at Start, in the editor as
 * well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
// Positions the anchor in the camera viewport
public class ViewportAnchor : MonoBehaviour
{
    public Vector2 viewportPosition;
    public Camera gameCamera;

	// Use this for initialization
	void Start ()
    {
        UpdatePosition();
    }

    void UpdatePosition()
    {
        if (gameCamera != null)
        {
            Vector3 target = gameCamera.ViewportToWorldPoint(viewportPosition);
            // The world point is set as the position with z dropped.
            transform.position = (Vector2)target;
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
