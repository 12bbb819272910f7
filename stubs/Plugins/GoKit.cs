// Stands in for the GoKit tween library: a small tween runner driven by the player loop. The game
// only shakes the camera, so a tween here is a shake that puts the transform back when done.
using System.Collections.Generic;
using UnityEngine;

public enum GoTweenState { Running, Complete }

public enum GoShakeType { Position }

public enum GoUpdateType { Update, TimeScaleIndependentUpdate }

public class GoTweenConfig
{
	public Vector3 shakeMagnitude;
	public int frameMod;
	public GoUpdateType updateType;

	/// <summary>
	/// shakeType is ignored and every tween here shakes localPosition, whereas GoKit's shake also
	/// reads this flag to shake scale or rotation.
	/// </summary>
	public GoTweenConfig shake(Vector3 magnitude, GoShakeType shakeType, int frameMod)
	{
		shakeMagnitude = magnitude;
		this.frameMod = frameMod;
		return this;
	}

	public GoTweenConfig setUpdateType(GoUpdateType updateType)
	{
		this.updateType = updateType;
		return this;
	}
}

public class GoTween
{
	public GoTweenState state = GoTweenState.Running;
	readonly Transform target;
	readonly float duration;
	internal readonly GoTweenConfig config;
	readonly Vector3 origin;
	float elapsed;
	int frame;

	public GoTween(Transform target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		origin = target.localPosition;
	}

	internal void update(float deltaTime)
	{
		elapsed += deltaTime;
		if (elapsed >= duration)
		{
			complete();
			return;
		}
		if (++frame % config.frameMod != 0) return;
		Vector3 m = config.shakeMagnitude * (1f - elapsed / duration);
		target.localPosition = origin + new Vector3(Random.Range(-m.x, m.x), Random.Range(-m.y, m.y), Random.Range(-m.z, m.z));
	}

	public void complete()
	{
		if (state == GoTweenState.Complete) return;
		state = GoTweenState.Complete;
		target.localPosition = origin;
	}
}

public class Go : MonoBehaviour
{
	static Go runner;
	readonly List<GoTween> tweens = new List<GoTween>();

	public static GoTween to(Transform target, float duration, GoTweenConfig config)
	{
		if (runner == null)
		{
			var go = new GameObject("GoKit");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<Go>();
		}
		var tween = new GoTween(target, duration, config);
		runner.tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (var tween in tweens.ToArray())
			tween.update(tween.config.updateType == GoUpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
		tweens.RemoveAll(t => t.state == GoTweenState.Complete);
	}
}
