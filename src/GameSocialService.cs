using UnityEngine;
using System.Collections.Generic;

public class GameSocialService : SingletonBehaviour<GameSocialService>
{
	public enum LeaderboardType
	{
		Classic = 1,
		FPS = 2,
	}

	IGameSocialProvider social;

	public string classicLeaderboardIdiOS = "classic_mode";
	public string classicLeaderboardIdAndroid = "YOUR_ANDROID_CLASSIC_LEADERBOARD_ID";

	public string fpsLeaderboardIdiOS = "fps_mode";
	public string fpsLeaderboardIdAndroid = string.Empty;

	public LeaderboardType activeLeaderboard = LeaderboardType.Classic;

	static string PlatformString(string ios, string android)
	{
		#if UNITY_IOS || VI_SIM
		return ios;
		#else
		return android;
		#endif
	}

	public string activeLeaderboardId
	{
		get
		{
			switch(activeLeaderboard)
			{
				default:
				case LeaderboardType.Classic:
					return PlatformString(classicLeaderboardIdiOS,classicLeaderboardIdAndroid);
					
				case LeaderboardType.FPS:
					return PlatformString(fpsLeaderboardIdiOS,fpsLeaderboardIdAndroid);
			}
		}
	}

	public void SetLeaderboardType(LeaderboardType type)
	{
		activeLeaderboard = type;
	}

	public void ClearLeaderboardType()
	{
		activeLeaderboard = LeaderboardType.Classic;
	}

	protected override void SingletonAwake ()
	{
		social = new GooglePlaySocialProvider();
		social.Init();
	}

	public void ShowLeaderboard()
	{
		AnalyticsService.LeaderboardView();
		UIController.Instance.dialog.Show(GameController.settings.leaderboardWaitTime, null);
		social.ShowLeaderboard();
	}

	public void ShowAchievements()
	{
		AnalyticsService.AchievementView();
		UIController.Instance.dialog.Show(GameController.settings.leaderboardWaitTime, null);
		social.ShowAchievements();
	}

	public void SubmitScore(int points)
	{
		social.SubmitScore(activeLeaderboardId, points);
	}

	public void SubmitProgress(string achievementId, double progress)
	{
		social.SubmitProgress(achievementId, progress);
	}

	public void ReadAchievements(System.Action<Dictionary<string, double>> callback)
	{
		social.RefreshAchievements(callback);
	}

	void OnApplicationPause(bool isPaused)
	{
		if(isPaused == false)
		{
			social.Resume();
		}
	}

	void OnApplicationFocus(bool isFocused)
	{
		OnApplicationPause(!isFocused);
	}
}
