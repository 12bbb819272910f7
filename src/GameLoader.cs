/*
 * Maintains saved profile data at startup, then loads scene index 1 after four seconds.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour 
{
	float loadWait = 4.0f;

	void Awake () 
	{
		PlayerProfile.MaintainData();
	}

	void Start () 
	{

	}
	
	void Update () 
	{	
		loadWait -= Time.deltaTime;
		if(loadWait <= 0)
		{
			Application.LoadLevel(1);
		}
	}
}
