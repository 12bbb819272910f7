// Stands in for NGUI's tweeners: UITweener, a timed 0..1 tween run by Update in unscaled time
// (UI keeps moving while the game is paused), enabled while it plays, and the kinds a scene puts on
// UI objects: TweenAlpha, TweenPosition, TweenScale.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver { get; set; }
	public string callWhenFinished;

	bool forward = true;
	float wait;

	protected abstract void Sample(float factor);

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Toggle() { Play(!forward); }

	public void Play(bool forward)
	{
		this.forward = forward;
		wait = delay;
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
		float dt = Time.unscaledDeltaTime;
		if (wait > 0f) { wait -= dt; return; }
		float step = duration > 0f ? dt / duration : 1f;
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

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float factor)
	{
		var w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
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

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
