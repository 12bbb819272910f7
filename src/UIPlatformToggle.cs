/*
 * Keeps its GameObject active only when android is set, checking each time the object is enabled.
 */
using UnityEngine;

public class UIPlatformToggle : MonoBehaviour 
{
    public bool android;
    public bool ios;

	void Awake ()
    {
	}

	void OnEnable()
	{
		this.gameObject.SetActive (android);
	}
	
	void Start ()
	{
	
	}
}
