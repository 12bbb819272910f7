/*
 * Game service backend: shows leaderboards and achievements, submits scores and progress, and
 * fetches achievement values as a string-keyed map.
 */
using System.Collections.Generic;

public interface IGameSocialProvider
{
	void Init();
	void Resume();
	void RefreshAchievements(System.Action<Dictionary<string, double>> callback);
	void ShowLeaderboard();
	void ShowAchievements();
	void SubmitScore(string leaderboardId, int value);
	void SubmitProgress(string achievementId, double value);
}
