/*
 * Implements the social provider interface on Unity's Social API, where only achievement loading
 * does real work. Loaded achievements become an id-to-percent map handed to the caller. The
 * completion handlers log results, and after a successful sign-in the loaded map goes to
 * AchievementService when one exists. The other interface methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class GameCenterSocialProvider : IGameSocialProvider
{
	void AuthenticationComplete(bool success)
	{
		if (success)
		{
			Debug.Log ("Authentication success!");
			RefreshAchievements((Dictionary<string, double> data) =>
			{
				// Instance is null when no AchievementService exists, and the loaded data is then
				// dropped after logging.
				if(AchievementService.Instance == null)
				{
					Debug.Log("No achievement service");
				}
				else
				{
					AchievementService.Instance.ReadData(data);
				}
			});
		}
		else
		{
			Debug.LogWarning("Could not authenticate");
		}
	}

	void ReportProgressComplete (bool success)
	{
		if (!success)
		{
			Debug.LogWarning("Could not report progress");
		}
	}

	void ReportScoreComplete (bool success)
	{
		if (!success)
		{
			Debug.LogWarning("Could not report score");
		}
	}

	public void Init ()
	{
	}

	public void Resume ()
	{
	}

	public void RefreshAchievements(System.Action<Dictionary<string, double>> callback)
	{
			// Social.LoadAchievements finishes later and passes the loaded array to this callback;
			// a repeated id overwrites its earlier entry in the map.
			Social.LoadAchievements((IAchievement[] achievements) => 
			{
				Dictionary<string, double> achievementData = new Dictionary<string, double>();
				foreach(IAchievement achievement in achievements)
				{
					achievementData[achievement.id] = achievement.percentCompleted;
				}
				
				callback(achievementData);
			});
	}

	public void ShowLeaderboard ()
	{
	}

	public void ShowAchievements ()
	{
	}

	public void SubmitScore (string leaderboardId,int value)
	{
	}

	public void SubmitProgress (string achievementId, double value)
	{
	}
	
}
