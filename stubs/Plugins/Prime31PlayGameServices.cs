// Stands in for the Prime31 Google Play Games plug-in (no Play services here): one local player who
// always signs in; the best score of each leaderboard and the steps of each achievement are kept
// and shown when asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GPGAchievementMetadata
	{
		public string achievementId;
		public int completedSteps;
		public int numberOfSteps;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;
		public static event Action<string, bool> incrementAchievementSucceededEvent;
		public static event Action<string, string> incrementAchievementFailedEvent;

		internal static void Authenticated(string playerId)
		{
			authenticationSucceededEvent?.Invoke(playerId);
		}

		internal static void ScoreSubmitted(string leaderboardId, Dictionary<string, object> data)
		{
			submitScoreSucceededEvent?.Invoke(leaderboardId, data);
		}

		internal static void ScoreFailed(string leaderboardId, string error)
		{
			submitScoreFailedEvent?.Invoke(leaderboardId, error);
		}

		internal static void StepsSet(string achievementId, bool unlocked)
		{
			incrementAchievementSucceededEvent?.Invoke(achievementId, unlocked);
		}
	}

	public static class PlayGameServices
	{
		const string PlayerId = "local-player";
		public static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		static bool signedIn;

		public static void authenticate()
		{
			signedIn = true;
			Debug.Log("PlayGameServices: signed in as " + PlayerId);
			GPGManager.Authenticated(PlayerId);
		}

		/// <summary>
		/// Signs in every time here; the plug-in's silent sign-in can fail without showing a prompt
		/// and then raises authenticationFailedEvent.
		/// </summary>
		public static void attemptSilentAuthentication()
		{
			authenticate();
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		/// <summary>
		/// scoreTag is ignored by this stub.
		/// </summary>
		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			if (!signedIn)
			{
				GPGManager.ScoreFailed(leaderboardId, "not signed in");
				return;
			}
			long best;
			if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
				bestScores[leaderboardId] = best = score;
			GPGManager.ScoreSubmitted(leaderboardId, new Dictionary<string, object> { { "score", score }, { "best", best } });
		}

		/// <summary>
		/// Only logs here; the plug-in opens the Play Games leaderboard screen.
		/// </summary>
		public static void showLeaderboards()
		{
			Debug.Log("PlayGameServices: leaderboards");
			foreach (var pair in bestScores)
				Debug.Log("PlayGameServices: " + pair.Key + " best " + pair.Value + " by " + PlayerId);
		}

		// an achievement has 100 steps; steps never go down, and at 100 it is unlocked
		public static readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

		public static void setAchievementSteps(string achievementId, int steps)
		{
			int old;
			achievementSteps.TryGetValue(achievementId, out old);
			achievementSteps[achievementId] = steps = Math.Min(100, Math.Max(old, steps));
			GPGManager.StepsSet(achievementId, steps == 100);
		}

		public static List<GPGAchievementMetadata> getAllAchievementMetadata()
		{
			var list = new List<GPGAchievementMetadata>();
			foreach (var pair in achievementSteps)
				list.Add(new GPGAchievementMetadata { achievementId = pair.Key, completedSteps = pair.Value, numberOfSteps = 100 });
			return list;
		}

		public static void showAchievements()
		{
			Debug.Log("PlayGameServices: achievements");
			foreach (var pair in achievementSteps)
				Debug.Log("PlayGameServices: " + pair.Key + " " + pair.Value + "/100" + (pair.Value == 100 ? " unlocked" : ""));
		}
	}
}
