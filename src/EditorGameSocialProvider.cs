/*
 * Implements the social provider interface by only logging each request to the Unity console, so
 * no leaderboard, achievement or sign-in service is contacted.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditorGameSocialProvider : IGameSocialProvider
{
	public void SubmitScore (string leaderboardId,int value)
	{
		Debug.Log("Submitting score " + value + " to " + leaderboardId);
	}

	/// <summary>
	/// The callback is not invoked here, so a caller waiting for achievement data gets no reply
	/// from this provider.
	/// </summary>
	public void RefreshAchievements(System.Action<Dictionary<string, double>> callback)
	{
		Debug.Log("Refreshing achievements");
	}

	public void Init ()
	{
		Debug.Log ("Init Editor Game Social Provider");
	}

	public void Resume ()
	{
		Debug.Log("Editor Social Provider resuming");
	}

	public void ShowLeaderboard ()
	{
		Debug.Log("Showing default leaderboard");
	}

	public void ShowAchievements ()
	{
		Debug.Log("Showing default leaderboard");
	}

	public void SubmitProgress (string achievementId, double value)
	{
		Debug.Log("Reporting achievement progress " + achievementId + " " + value);
	}
	
}
