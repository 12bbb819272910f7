using UnityEngine;

public class UIPowerupIcon : MonoBehaviour
{
    public PowerupType effectType;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
