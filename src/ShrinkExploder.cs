/*
 * Shrinks the object to nothing over duration unscaled seconds, then restores its scale, fires the
 * explosion and calls done. Calling Animate or Reset midway stops it without calling done.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShrinkExploder : MonoBehaviour
{
	public float duration = 0.5f;
	public Unlocksplosion explosion;

	public bool isAnimating { get; private set; }

	public void Animate(Action done)
	{
		Reset();
		StartCoroutine(Shrink(done));
	}

	public void Reset()
	{
		StopAllCoroutines();
		isAnimating = false;
		transform.localScale = Vector3.one;
	}

	IEnumerator Shrink(Action done)
	{
		isAnimating = true;
		for(float time = 0f; time < duration; time += Time.unscaledDeltaTime)
		{
			transform.localScale = Vector3.one * (1f - time / duration);
			yield return null;
		}
		transform.localScale = Vector3.one;
		isAnimating = false;
		explosion.Explode();
		done();
	}
}
