/*
 * Returns a pooled effect to its pool duration seconds after it was taken out.
 */
using UnityEngine;

public class PooledParticleSystem : MonoBehaviour
{
	public float duration = 1f;

	private float timeLeft;

	void OnPoolGet()
	{
		timeLeft = duration;
	}

	void Update()
	{
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0f)
		{
			GetComponent<PoolBinding>().Return();
		}
	}
}
