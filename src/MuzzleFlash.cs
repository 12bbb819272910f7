/*
 * Shows the flash object for duration seconds after each Show; a new Show restarts the timer.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour
{
	public GameObject flash;
	public float duration = 0.05f;

	private float timeLeft;

	public void Show()
	{
		flash.SetActive(true);
		timeLeft = duration;
	}

	void Update()
	{
		if(timeLeft > 0f)
		{
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0f)
			{
				flash.SetActive(false);
			}
		}
	}
}
