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
            // The point is converted into camera-local space with z dropped, so viewport (0.5,
            // 0.5) gives x and y of zero, which is then set as the world position.
            transform.position = (Vector2)gameCamera.transform.InverseTransformPoint(target);
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
