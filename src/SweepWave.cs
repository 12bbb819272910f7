/*
 * Both Start and Update are empty, so attaching this adds no behaviour.
 */
using UnityEngine;

public class SweepWave : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
