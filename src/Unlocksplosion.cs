/*
 * Bursts a ring of empty child objects out from a point. Burst makes `pieces` children there, then
 * each unscaled frame moves piece i outward along up rotated by i·360/pieces degrees about z
 * (22.5° apart for 16) at `speed` per second. It shrinks them linearly toward zero over `lifetime`
 * and then destroys them.
 */
using UnityEngine;
using System.Collections;

public class Unlocksplosion : MonoBehaviour
{
	public int pieces = 16;
	public float speed = 400f;
	public float lifetime = 0.6f;

	public void Explode()
	{
		Explode(transform.position);
	}

	public void Explode(Vector3 position)
	{
		Debug.Log("Unlocksplosion " + name);
		StartCoroutine(Burst(position));
	}

	IEnumerator Burst(Vector3 position)
	{
		var parts = new Transform[pieces];
		for(int i = 0; i < pieces; ++i)
		{
			parts[i] = new GameObject("Piece").transform;
			parts[i].SetParent(transform, false);
			parts[i].position = position;
		}

		for(float time = 0f; time < lifetime; time += Time.unscaledDeltaTime)
		{
			yield return null;
			for(int i = 0; i < pieces; ++i)
			{
				parts[i].position += Quaternion.Euler(0f, 0f, i * 360f / pieces) * Vector3.up * speed * Time.unscaledDeltaTime;
				parts[i].localScale = Vector3.one * (1f - time / lifetime);
			}
		}

		foreach(var part in parts)
		{
			Destroy(part.gameObject);
		}
	}
}
