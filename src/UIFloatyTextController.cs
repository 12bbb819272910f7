/*
 * Places pooled floating texts in the UI over world objects. A target's position is mapped through
 * the active game camera's viewport into uiCamera's world space, a text is taken from the pool,
 * parented here and given its string. Reset returns all texts to the pool.
 */
using UnityEngine;

public class UIFloatyTextController : SingletonBehaviour<UIFloatyTextController>
{
    [SerializeField]
    private UIFloatyTextPool pool;
    [SerializeField]
    private Camera uiCamera;
	
    public bool isActive = true;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	public void Show(Transform target, int points)
	{
        // Points get a leading plus, so 25 shows as "+25".
        Show(target, "+" + points);
    }

    public void Show(Transform target, string text)
    {
        // While isActive is false, nothing is taken from the pool.
        if (!isActive)
        {
            return;
        }

        Camera camera = CameraController.Instance.activeCamera;
        Vector3 uiPoint = uiCamera.ViewportToWorldPoint(camera.WorldToViewportPoint(target.position));
        
        UIFloatyText floaty = pool.Get();
        floaty.transform.parent = this.transform;
        // Only x and y are kept, so z is set to 0 in the UI plane.
        floaty.transform.position = new Vector3(uiPoint.x, uiPoint.y);
        floaty.transform.localScale = Vector3.one;
        floaty.Show(text);
    }

    public void Reset()
    {
        pool.ReturnAll();
    }
}
