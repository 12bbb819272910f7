using UnityEngine;

public class UIBackButton : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            GetComponent<UIButton>().onClick.ForEach((EventDelegate a) => { a.Execute(); });
		}
	}
}
