// Stands in for NGUI's tweeners: UITweener, a timed 0..1 tween run by Update in unscaled time
// (UI keeps moving while the game is paused), enabled while it plays, and TweenPosition, the kind
// a scene puts on UI objects.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver { get; set; }
	public string callWhenFinished;

	bool forward = true;

	protected abstract void Sample(float factor);

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Toggle() { Play(!forward); }

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = forward ? 0f : 1f;
		Sample(tweenFactor);
	}

	public void SetOnFinished(EventDelegate.Callback callback)
	{
		onFinished.Clear();
		onFinished.Add(new EventDelegate(callback));
	}

	bool atEnd { get { return forward ? tweenFactor >= 1f : tweenFactor <= 0f; } }

	void Update()
	{
		float step = Time.unscaledDeltaTime / duration;
		tweenFactor = Mathf.Clamp01(tweenFactor + (forward ? step : -step));
		Sample(tweenFactor);
		if (!atEnd) return;
		// Listeners run while this tweener is still enabled; one that restarts it keeps it running.
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		if (atEnd) enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}
