using UnityEngine;

public class UIPowerupSlider : MonoBehaviour
{
	public Transform fill;
	[Range(0.0f, 1.0f)]
	public float value;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (fill != null)
		{
			fill.localScale = new Vector3(value, 1f, 1f);
		}
	}
}
