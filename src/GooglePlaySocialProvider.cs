/*
 * Implements the social provider interface with the Google Play Games plugin. Init attaches
 * logging handlers to the plugin's result events and starts sign-in, and Resume retries a silent
 * sign-in when the player is signed out. The show and submit methods forward directly to plugin
 * calls. Achievement refresh reads metadata synchronously and turns step counts into percentages
 * before calling back.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class GooglePlaySocialProvider : IGameSocialProvider
{
	void Start ()
	{

	}

	public void RefreshAchievements(System.Action<Dictionary<string, double>> callback)
	{
		Debug.Log("Refreshing achievements");
		List<GPGAchievementMetadata> achievements = PlayGameServices.getAllAchievementMetadata();
		Dictionary<string, double> achievementData = new Dictionary<string, double>();
		foreach (GPGAchievementMetadata achievement in achievements)
		{
			// The double cast makes the division fractional, so 3 of 8 steps gives 37.5 rather
			// than 0.
			double percentage = (achievement.completedSteps / (double)achievement.numberOfSteps) * 100.0d;
			achievementData[achievement.achievementId] = percentage;
			
			Debug.LogFormat ("Achievement {0} - {1}/{2} ({3}%)",
			                 achievement.achievementId,
			                 achievement.completedSteps,
			                 achievement.numberOfSteps,
			                 percentage);
		}

		// The callback runs before this method returns, unlike the asynchronous Social API loader.
		callback(achievementData);
	}

	void OnAuthenticationFailed( string error )
	{
		Debug.LogWarning("GPG Authentication failed with error " + error );
	}
	
	void OnAuthenticationSuccess( string message )
	{
		Debug.Log("GPG Authentication succeeded with message " + message );
	}

	void OnSubmitScoreFailed(string leaderboardId, string message)
	{
		Debug.LogWarning("GPG submit score failed with message " + message + " for leaderboard " + leaderboardId);
	}

	void OnSubmitScoreSuccess(string leaderboardId, Dictionary<string,object> data)
	{
		Debug.Log("GPG submit score succeeded for leaderboard " + leaderboardId);
	}
	
	void OnIncrementAchievementFailed( string id, string message )
	{
		Debug.LogWarning(string.Format("GPG Achievement Increment failed ID {0} message '{1}'", id, message));
	}
	
	void OnIncrementAchievementSuccess( string id, bool ok )
	{
		Debug.LogFormat("GPG Achievement Increment success ID {0} message '{1}'", id, ok);
	}

	/// <summary>
	/// The handlers are attached before authenticate is called, so they are already in place for
	/// its result events.
	/// </summary>
	public void Init ()
	{
		GPGManager.authenticationFailedEvent 			+= OnAuthenticationFailed;
		GPGManager.authenticationSucceededEvent 		+= OnAuthenticationSuccess;
		GPGManager.submitScoreFailedEvent 				+= OnSubmitScoreFailed;
		GPGManager.submitScoreSucceededEvent 			+= OnSubmitScoreSuccess;
		GPGManager.incrementAchievementFailedEvent 		+= OnIncrementAchievementFailed;
		GPGManager.incrementAchievementSucceededEvent 	+= OnIncrementAchievementSuccess;
		PlayGameServices.authenticate();
	}

	public void ShowLeaderboard ()
	{
		PlayGameServices.showLeaderboards();
	}

	public void ShowAchievements ()
	{
		PlayGameServices.showAchievements();
	}

	public void SubmitScore (string leaderboardId,int value)
	{
		PlayGameServices.submitScore(leaderboardId, value, string.Empty);
	}

	public void SubmitProgress (string achievementId, double value)
	{
		// Progress is sent as a whole step count, not a percentage; the cast drops any fraction,
		// so 2.9 becomes 2 steps.
		PlayGameServices.setAchievementSteps(achievementId, (int)value);
	}

	public void Resume()
	{
		if(!PlayGameServices.isSignedIn())
		{
			PlayGameServices.attemptSilentAuthentication();
		}
	}
}
