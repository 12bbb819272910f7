/*
 * Seeds saved missions into PlayerPrefs, loads them into the three slots under the MissionService
 * object, then drives rounds, the missions screen, the new-mission button and restarts, and checks
 * the shown text, progress, coins and log lines. Give is the shared entry point: it writes
 * progress, start time and the rewarded flag under keys built from the mission id before it builds
 * the Mission. Most tests set the gift claim time to now first. The gift test leaves it unset and
 * goes through the gift screens instead.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MissionTests
{
	// slots 0, 1, 2 hold the easy (a day), medium (two days) and hard (three days) tiers
	internal static MissionSlot[] Slots => GameObject.Find("MissionService").GetComponentsInChildren<MissionSlot>();

	// a saved mission, loaded into a slot as the game loads one at start
	internal static Mission Give(int slot, string type, string id, int progress, double daysOld = 0, bool rewarded = false)
	{
		// Every key is built from the id, so two missions given the same id share progress, start
		// time and rewarded flag.
		PlayerPrefs.SetInt("MISSION_PROGRESS_" + id, progress);
		// The start is now minus daysOld, saved as ticks. For example, 1.5 makes the mission a day
		// and a half old, which is past the one-day easy tier that the expiry test uses.
		PlayerPrefs.SetString("MISSION_START_TICKS_" + id, DateTime.Now.AddDays(-daysOld).Ticks.ToString());
		// A false flag writes nothing, so the key keeps whatever it already held.
		if (rewarded) PlayerPrefs.SetInt("MISSION_REWARDED_" + id, 1);
		// The prefs are written before this line so the Mission built with the id can read them.
		// The type string must name mission data that GetMissionData finds in the settings.
		var mission = new Mission(GameController.settings.missions.GetMissionData(type).GetMissionConfig(), id);
		Slots[slot].SetMission(mission);
		return mission;
	}

	[Fact]
	public void SlotsFillObjectivesMoveInARoundAndTheGameOverShowsAndPaysADoneMission()
	{
		using var game = new Game();
		PlayerProfile.SetGiftClaimTime(DateTime.Now);
		// The kill mission starts one short of the 25 the summary shows, so a single kill in the
		// round completes it.
		Give(0, "kill", "MISSION_90", 24);
		Give(1, "shoot", "MISSION_91", 0);
		GameOverTests.Round(game).Run("wait 1.5");

		// Slot 2 was given nothing, so this checks that the empty slot was filled with a hard-tier
		// mission.
		Assert.Equal(MissionTier(2), Slots[2].mission.config.tier);
		var summary = game.Show("UIController/gameOver/missionSummary").Replace("\r", "");
		Assert.Contains("+ objectiveText: Destroy 25 invaders\n", summary);
		Assert.Contains("+ counter: 25/25\n", summary);
		// Reads the shots counter out of 100 from the summary. The mission started at 0, so any
		// shot in the round lifts it. A missing match makes int.Parse throw.
		Assert.True(int.Parse(Regex.Match(summary, @"counter: (\d+)/100").Groups[1].Value) > 0);
		Assert.Contains("+ objectiveText: " + Slots[2].mission.config.GetDescription(), summary);
		Assert.Contains("GameAnalytics: design Mission:Complete:Kill", game.Log);
		// Completing the kill mission pays 50 coins, logged as a source flow.
		Assert.Contains("GameAnalytics: resource GAResourceFlowTypeSource 50 coins reward:mission", game.Log);
		// The done mission's slot hides its content and shows the cooldown panel instead.
		Assert.Contains("- contentPanel\n    + cooldownPanel", summary);
	}

	/// <summary>
	/// Maps the slot index to a tier asset: 0 gives Easy, 1 Medium, 2 Hard. Any other index throws.
	/// </summary>
	static MissionTier MissionTier(int slot) => Resources.Load<MissionTier>("Missions/" + new[] { "Easy", "Medium", "Hard" }[slot]);

	[Fact]
	public void TheNewMissionButtonRunsAnAdAndReplacesTheMission()
	{
		using var game = new Game();
		PlayerProfile.SetGiftClaimTime(DateTime.Now);
		// The shield mission is shown as 3 of 5 before it is replaced.
		Give(1, "shield", "MISSION_90", 3);
		game.Run("send UIController/title OnClick_Missions", "wait 0.2");
		Assert.Contains("+ counter: 3/5", game.Show("UIController/missions/slot1"));
		game.Run("click UIController/missions/slot1/rushButton", "wait 3");
		Assert.Contains("Supersonic: showing rewarded video for mission", game.Log);
		// The replacement has a new id, zero progress and its own description. No coins are paid
		// for it.
		Assert.NotEqual("MISSION_90", Slots[1].mission.id);
		Assert.Equal(0, Slots[1].mission.progress);
		Assert.Contains("+ objectiveText: " + Slots[1].mission.config.GetDescription(), game.Show("UIController/missions/slot1"));
		Assert.Equal(0, PlayerProfile.GetCoins());
	}

	/// <summary>
	/// The rows are progress, rewarded, days old and kept. Half a day old is kept. At 1.5 days, 5
	/// of 25 is replaced. A complete 25 that was never paid is kept. A complete 25 that was already
	/// paid is replaced.
	/// </summary>
	[Theory]
	[InlineData(5, false, 0.5, true)]
	[InlineData(5, false, 1.5, false)]
	[InlineData(25, false, 1.5, true)]
	[InlineData(25, true, 1.5, false)]
	public void AnExpiredMissionIsReplacedUnlessItsRewardIsStillDue(int progress, bool rewarded, double daysOld, bool kept)
	{
		using var game = new Game();
		PlayerProfile.SetGiftClaimTime(DateTime.Now);
		Give(0, "kill", "MISSION_90", progress, daysOld, rewarded);
		game.Run("wait 0.1");
		Assert.Equal(kept, Slots[0].mission.id == "MISSION_90");
		// A mission put in place of an expired one must not be expired itself.
		if (!kept) Assert.False(Slots[0].mission.hasExpired);
	}

	[Fact]
	public void ADoneMissionPaysOnceAcrossShowsAndRestarts()
	{
		string folder;
		using (var game = new Game())
		{
			PlayerProfile.SetGiftClaimTime(DateTime.Now);
			// Progress of 5 completes the shield mission, so opening the missions screen pays its
			// 100 coins.
			Give(1, "shield", "MISSION_90", 5);
			game.Run("send UIController/title OnClick_Missions", "wait 0.2");
			Assert.Equal(100, PlayerProfile.GetCoins());
			Assert.Contains("+ cooldownPanel", game.Show("UIController/missions/slot1"));
			// Leaving and reopening the screen must not pay the reward a second time.
			game.Run("send UIController/missions OnClick_Back", "send UIController/title OnClick_Missions", "wait 0.2");
			Assert.Equal(100, PlayerProfile.GetCoins());
			Host.Save();
			folder = game.folder;
		}
		// A Game built on the saved folder restarts from that save. The paid mission stays in its
		// slot and is not paid again.
		using var again = new Game(folder);
		again.Run("send UIController/title OnClick_Missions", "wait 0.2");
		Assert.Equal("MISSION_90", Slots[1].mission.id);
		Assert.Equal(100, PlayerProfile.GetCoins());
	}

	[Fact]
	public void TheFirstRoundAfterTheGiftCountsForTheMissionsItBrings()
	{
		using var game = GameOverTests.Round(new Game());
		// the easy slot can only get the shots mission
		GameController.settings.missions.missions.RemoveAll(m => m is MissionKillData || m is MissionCollectPowerupData);
		// The gift flow ends at a dialog answered No. After that no round has filled the easy slot
		// yet.
		game.Run("click UIController/gameOver/getGift/actionButton", "click UIController/gift/collectButton", "wait 3",
			"click UIController/gift/continueButton", "answer No", "wait 0.5");
		Assert.True(Slots[0].isEmpty);
		// Only the round that Again plays fills slot 0, and its shots count toward the new
		// mission.
		GameOverTests.Again(game);
		Assert.True(Slots[0].mission.progress > 0);
	}

	[Fact]
	public void PlayTimeCountsOneRoundAtATime()
	{
		using var game = new Game();
		PlayerProfile.SetGiftClaimTime(DateTime.Now);
		var mission = Give(2, "playtime", "MISSION_92", 0);
		// two rounds of under a minute each, more than a minute together
		GameOverTests.Again(GameOverTests.Round(game));
		// Playtime is judged per round, so the two short rounds don't add up to complete it.
		Assert.False(mission.isComplete);
	}
}
