// Stands in for the Supersonic rewarded-video ad plug-in (no ad network here): after init a video is
// available; showing one raises opened, started, rewarded, ended and closed over the next frames.
using System;
using System.Collections;
using UnityEngine;

public class Supersonic
{
	public static readonly Supersonic Agent = new Supersonic();
	bool available;

	public void start()
	{
		Debug.Log("Supersonic: started");
	}

	/// <summary>
	/// appKey is ignored and init always succeeds here, so onRewardedVideoInitFailEvent is never
	/// raised; the SDK can fail to initialise.
	/// </summary>
	public void initRewardedVideo(string appKey, string userId)
	{
		Debug.Log("Supersonic: rewarded video ready for user " + userId);
		available = true;
		SupersonicEvents.Initialised();
	}

	/// <summary>
	/// Empty here; the SDK checks and logs its integration setup.
	/// </summary>
	public void validateIntegration()
	{
	}

	public bool isRewardedVideoAvailable()
	{
		return available;
	}

	public void showRewardedVideo(string placementName)
	{
		if (!available)
		{
			Debug.LogWarning("Supersonic: no rewarded video to show");
			return;
		}
		Debug.Log("Supersonic: showing rewarded video for " + placementName);
		SupersonicEvents.Show(new SupersonicPlacement(placementName));
	}

	public void onPause()
	{
	}

	public void onResume()
	{
	}
}

public class SupersonicError
{
}

public class SupersonicPlacement
{
	readonly string name;

	public SupersonicPlacement(string name)
	{
		this.name = name;
	}

	public string getPlacementName()
	{
		return name;
	}
}

public class SupersonicEvents : MonoBehaviour
{
	public static event Action onRewardedVideoInitSuccessEvent;
	public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<bool> onVideoAvailabilityChangedEvent;
	public static event Action onVideoStartEvent;
	public static event Action onVideoEndEvent;

	static SupersonicEvents runner;

	internal static void Initialised()
	{
		onRewardedVideoInitSuccessEvent?.Invoke();
		onVideoAvailabilityChangedEvent?.Invoke(true);
	}

	internal static void Show(SupersonicPlacement placement)
	{
		if (runner == null)
		{
			var go = new GameObject("Supersonic");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<SupersonicEvents>();
		}
		runner.StartCoroutine(Play(placement));
	}

	static IEnumerator Play(SupersonicPlacement placement)
	{
		yield return null;
		onRewardedVideoAdOpenedEvent?.Invoke();
		yield return null;
		onVideoStartEvent?.Invoke();
		yield return null;
		onRewardedVideoAdRewardedEvent?.Invoke(placement);
		yield return null;
		onVideoEndEvent?.Invoke();
		yield return null;
		onRewardedVideoAdClosedEvent?.Invoke();
	}
}
