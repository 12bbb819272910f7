/*
 * Unlock pop: over duration unscaled seconds, time scale aside, the object shrinks from popScale
 * to normal size while making one full turn about its y axis; Reset stops it and snaps the object
 * back.
 */
using UnityEngine;
using System.Collections;

public class ShipUnlockAnimator : MonoBehaviour
{
	public float duration = 0.8f;
	public float popScale = 1.5f;

	public void Play()
	{
		Reset();
		StartCoroutine(Pop());
	}

	public void Reset()
	{
		StopAllCoroutines();
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
	}

	IEnumerator Pop()
	{
		for(float time = 0f; time < duration; time += Time.unscaledDeltaTime)
		{
			float t = time / duration;
			transform.localScale = Vector3.one * Mathf.Lerp(popScale, 1f, t);
			transform.localRotation = Quaternion.Euler(0f, 360f * t, 0f);
			yield return null;
		}
		Reset();
	}
}
