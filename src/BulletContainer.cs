using UnityEngine;

public class BulletContainer : SingletonBehaviour<BulletContainer>
{
	#region life cycle
	// Use this for initialization
	void Start()
	{

	}
	#endregion
}
