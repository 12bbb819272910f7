/*
 * Gathers every BaseAchievement component under this object, including inactive ones, when the
 * singleton wakes. It registers the ones not yet complete and sorts them into secretShips and
 * gameAchievements. Start then lets each achievement push its stored progress through
 * LoadComplete. LoadGameAchievements and UnloadGameAchievements attach or detach the game
 * achievements. ReadData reconciles local counters with a server map of percentages, keeping
 * whichever side is further along.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Analytics;

public class AchievementService : SingletonBehaviour<AchievementService> {
	private List<BaseAchievement> achievements;

	public List<ShipSecret> secretShips { get; private set; }
	public List<GameAchievement> gameAchievements { get; private set; }

	public void LoadGameAchievements()
	{
		Debug.Log("Loading game achievements");
		// Each call subscribes the event handlers of incomplete achievements again, so calls
		// should alternate with UnloadGameAchievements.
		foreach(GameAchievement achievement in gameAchievements)
		{
			if(!achievement.isComplete)
			{
				achievement.Register();
				achievement.LoadComplete();
			}
		}
	}

	public void UnloadGameAchievements()
	{
		Debug.Log("Unloading game achievements");
		foreach(GameAchievement achievement in gameAchievements)
		{
			// Completed achievements are disabled, both by Complete and in SingletonAwake, and
			// have no handlers attached, so enabled marks the ones still listening.
			if(achievement.enabled)
				achievement.Deregister();
		}
	}

	protected override void SingletonAwake() {
		// Passing true includes components on inactive children.
		achievements = new List<BaseAchievement>(GetComponentsInChildren<BaseAchievement>(true));
		secretShips = new List<ShipSecret>();
		gameAchievements = new List<GameAchievement>();

		foreach(BaseAchievement achievement in achievements)
		{
			// On Android, game achievements are neither registered nor added to gameAchievements,
			// so Load/UnloadGameAchievements never reach them; Start still calls LoadComplete on
			// them because it walks the full list.
			if(Application.platform == RuntimePlatform.Android &&
				achievement is GameAchievement)
				continue;
			
			// Completed achievements are disabled and left unregistered, so they receive no event
			// callbacks.
			if(achievement.isComplete)
			{
				achievement.enabled = false;
			}
			else
			{
				achievement.Register();
			}

			if(achievement is ShipSecret)
				secretShips.Add(achievement as ShipSecret);
			else if(achievement is GameAchievement)
				gameAchievements.Add(achievement as GameAchievement);
		}
	}

	private void Start()
	{
		foreach (BaseAchievement achievement in achievements) {
			Debug.Log("Loading achievement " + achievement.id);
	    	achievement.LoadComplete();
		}
	}

	public void ReadData(Dictionary<string, double> achievementData)
	{
		// A null map is treated as empty, so every achievement falls through to ReportProgress.
		if(achievementData == null)
		{
			achievementData = new Dictionary<string, double>();
		}

		// This queries the components directly instead of using the gameAchievements list, so on
		// Android it also covers those skipped in SingletonAwake.
		GameAchievement[] gameAchievements = GetComponentsInChildren<GameAchievement>(true);
		foreach(GameAchievement achievement in gameAchievements)
		{
			int progress = achievement.GetProgress();
			// Example: progress 3 with target 4 gives 75.
			double progressPercent = ((double)progress/(double)achievement.target) * 100;
			if(progressPercent > 100)
				progressPercent = 100;

			string platformId = achievement.platformId;
			double existingProgress = achievementData.ContainsKey(platformId) 
				? achievementData[platformId] 
				: 0;

			Debug.LogFormat("{0}: Local progress {1}, Server Progress {2} ", achievement.id, progressPercent, existingProgress);
			// Server wins only when it is strictly ahead. Example: target 5, local 2 (40) and
			// server 80 give 80/100*5 = 4, so SetProgress(4). Ceil rounds up, so 50 of target 3
			// becomes 2.
			if (existingProgress > progressPercent) {
				int value = Mathf.CeilToInt(((float)achievementData[platformId] / 100) * achievement.target);
				Debug.Log("Reading progress from server for " + achievement.id + " and setting to " + value);
				achievement.SetProgress(value);
			} else {
				achievement.ReportProgress();
			}
		}
	}
}
