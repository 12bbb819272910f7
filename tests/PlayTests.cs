// A round on the beat, kills and score, the hit that ends it, powerups and coins;
// and the rules they rest on: enemy damage, the powerup table, the drop counters, difficulty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// A touch then a move starts a round. The assertion makes sure callers go on from a running
	/// round.
	/// </summary>
	static void StartRound(Game game)
	{
		game.Run("touch 320 200", "move 330 260", "wait 0.1");
		Assert.True(GameController.Instance.isPlaying);
	}

	/// <summary>
	/// Reads the first number after "value: " in the score display. int.Parse throws if none is
	/// shown.
	/// </summary>
	static int Score(Game game) => int.Parse(Regex.Match(game.Show("UIController/score"), @"value: (\d+)").Groups[1].Value);

	/// <summary>
	/// Counts literal occurrences; the part is escaped so regex characters in it match as text.
	/// </summary>
	static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

	[Fact]
	public void KillsRaiseTheScoreAndAHitEndsTheRoundWithGameOverThenPlayAgain()
	{
		using var game = new Game();
		var ship = PlayerController.Instance.ship.transform;
		StartRound(game);
		var start = ship.position;
		Assert.Contains("GameAnalytics: design Game:Start", game.Log);
		// The expected shift is 70 × 180 / 1136 ≈ 11.09 world units, checked to one decimal place.
		game.Run("move 400 260", "wait 2");
		// 70 pixels right of the drag's start, at 180 world units over 1136 pixels
		Assert.Equal(start.x + 70f * 180f / 1136f, ship.position.x, 1);
		Assert.Contains("Sound PlayerShoot", game.Log);
		Assert.Contains("Wave 1: ", game.Log);
		// the formation sweeps sideways over the ship
		for (int i = 0; i < 15 && !game.Log.Contains("destroyed (Shot)"); i++) game.Run("wait 1");
		int score = Score(game);
		Assert.True(score > 0);

		// Fires up to three enemy bullets placed on the ship until the player is destroyed. Each
		// takes an active enemy as its source, and First throws if none is active.
		for (int i = 0; i < 3 && !game.Log.Contains("Player destroyed"); i++)
		{
			var source = UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.gameObject.activeInHierarchy);
			var bullet = PoolManager.Instance.bullets.enemy.Get();
			bullet.transform.position = ship.position;
			bullet.Fire(source);
			game.Run("wait 0.1");
		}
		Assert.Contains("Player destroyed (Shot)", game.Log);
		Assert.Contains("Entering state GameEndingState", game.Log);
		// Releasing the touch lets the ending run through to the game over screen within four
		// seconds.
		game.Run("release", "wait 4");
		Assert.Contains("Saved screenshot", game.Log);
		Assert.Contains("Entering state GameOverState", game.Log);
		Assert.Contains("GPG submit score", game.Log);
		// The final score comes from the context and must match both the shown value and the best.
		score = GameContext.current.score;
		var shown = game.Show("UIController/score");
		Assert.Contains("value: " + score, shown);
		Assert.Contains("bestValue: Best " + score, shown);
		Assert.Contains("+ buttons", game.Show("UIController/gameOver"));

		// Play again passes through the title, so the title and play states have each been entered
		// twice.
		game.Run("send UIController/gameOver OnClick_Play", "wait 1");
		Assert.Equal(2, Count(game.Log, "Entering state GameTitleState"));
		StartRound(game);
		Assert.Equal(2, Count(game.Log, "Entering state GamePlayState"));
	}

	[Theory]
	[InlineData(PowerupType.RapidFire)]
	[InlineData(PowerupType.BigShot)]
	[InlineData(PowerupType.SplitShot)]
	[InlineData(PowerupType.TimeSlow)]
	[InlineData(PowerupType.Shield)]
	[InlineData(PowerupType.Coin)]
	public void ACollectedPowerupAppliesShowsItsIconAndRunsOut(PowerupType type)
	{
		using var game = new Game();
		StartRound(game);
		// no enemy built from now on carries an item
		GameContext.current.nextPowerupCount = GameContext.current.nextInvaderCoinCount = 1000;
		var player = PlayerController.Instance;
		var shooter = player.ship.GetComponent<PlayerShooter>();
		int coins = PlayerProfile.GetCoins();
		// Picks how to tell the powerup took effect. Coin, the default case, must add exactly one
		// coin.
		Func<bool> applied = type switch
		{
			PowerupType.RapidFire => () => shooter.rapidFireEnabled,
			PowerupType.BigShot => () => shooter.bigShotEnabled,
			PowerupType.SplitShot => () => shooter.splitShotEnabled,
			PowerupType.TimeSlow => () => Time.timeScale < 0.9f,
			PowerupType.Shield => () => player.hasShield,
			_ => () => PlayerProfile.GetCoins() == coins + 1,
		};
		Assert.False(applied());

		// Placed on the ship, the powerup is collected within the next half second.
		var powerup = PoolManager.Instance.powerups.GetPool(type).Get();
		powerup.transform.position = player.ship.transform.position;
		game.Run("wait 0.5");
		Assert.Contains("Collected " + type, game.Log);
		Assert.True(applied());
		// A coin shows no icon and has no duration, so its test ends here.
		if (type == PowerupType.Coin) return;
		Assert.Contains("+ " + type, game.Show("UIController/powerupInfo/iconGrid"));

		// After the configured duration every timed powerup has run out and its icon is hidden.
		game.Run("wait " + GameController.settings.powerups.powerupDuration);
		Assert.Contains("Powerups ran out", game.Log);
		Assert.False(applied());
		Assert.Contains("- " + type, game.Show("UIController/powerupInfo/iconGrid"));
	}

	[Theory]
	[InlineData(1, 0, 1, 1)]
	[InlineData(2, 2, 1, 4)]
	[InlineData(1, 3, 2, 3)] // damage beyond the shield is lost
	public void ShotsWearTheShieldFirstThenHpThenKill(int hp, int shield, int damage, int hitsToKill)
	{
		using var game = new Game();
		var enemy = PoolManager.Instance.enemies.invaders[0].Get();
		// The score value 5 passed here is the score asserted after the kill.
		enemy.Init(Enemy.ItemType.None, 5, EnemyType.Invader, hp, shield, false, 0, 1f);
		int shieldBroken = -1, hits = 0;
		Action<Enemy> onShield = e => shieldBroken = hits;
		Enemy.onShieldDestroyed += onShield;
		// The handler is removed in finally because the event is static and would otherwise fire
		// in later tests.
		try
		{
			for (hits = 1; hits < hitsToKill; hits++)
			{
				enemy.Hit(damage);
				Assert.True(enemy.gameObject.activeSelf);
			}
			enemy.Hit(damage);
		}
		finally { Enemy.onShieldDestroyed -= onShield; }
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(5, GameContext.current.score);
		// The shield breaks on hit ceil(shield / damage), for example (3 + 2 − 1) / 2 = 2. With no
		// shield the event never fires, so the value stays −1.
		Assert.Equal(shield > 0 ? (shield + damage - 1) / damage : -1, shieldBroken);
	}

	/// <summary>
	/// Draws n powerups and counts them by type. Types never drawn are absent from the dictionary.
	/// </summary>
	static Dictionary<PowerupType, int> Picks(int n) =>
		Enumerable.Range(0, n).Select(_ => PowerupController.Instance.PickPowerup().powerup)
			.GroupBy(t => t).ToDictionary(g => g.Key, g => g.Count());

	[Theory]
	[InlineData(0, 0, "", "RapidFire Shield DoubleCoin")]
	[InlineData(2, 5, "", "RapidFire SplitShot BigShot TimeSlow Shield DoubleCoin")]
	[InlineData(1, 4, "", "RapidFire SplitShot Shield DoubleCoin")]
	[InlineData(2, 5, "shield", "RapidFire SplitShot BigShot TimeSlow")] // no second shield; no double coin on a chain
	[InlineData(0, 0, "rapid", "RapidFire Shield")]
	public void ThePowerupTablePicksByWeightAmongTheAllowed(int difficulty, int enemies, string active, string allowed)
	{
		using var game = new Game();
		GameContext.current.difficultyLevel = difficulty;
		GameContext.current.activeEnemies = enemies;
		if (active == "shield") PlayerController.Instance.EnableShield();
		if (active == "rapid") PlayerController.Instance.EnableRapidFire();
		var picks = Picks(4000);
		// Over 4000 draws the types picked must be exactly the allowed set.
		Assert.Equal(allowed.Split(' ').OrderBy(s => s), picks.Keys.Select(k => k.ToString()).OrderBy(s => s));
		var table = GameController.settings.powerups.powerupTable.Where(e => picks.ContainsKey(e.powerup)).ToList();
		float total = table.Sum(e => e.weight);
		foreach (var e in table)
			Assert.InRange(picks[e.powerup] / 4000f, e.weight / total - 0.04f, e.weight / total + 0.04f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DropCountersCountDownBetweenTheirMinAndMaxPeriods(bool coin)
	{
		using var game = new Game();
		var settings = GameController.settings.powerups;
		int min = coin ? settings.minCoinDropPeriod : settings.minDropPeriod;
		int max = coin ? settings.maxCoinDropPeriod : settings.maxDropPeriod;
		var controller = PowerupController.Instance;
		// Reset starts the counters from their initial state, so the first gap is measured from
		// call zero.
		controller.Reset();
		var gaps = new List<int>();
		for (int i = 1, last = 0; gaps.Count < 300; i++)
			if (coin ? controller.RequireCoin() : controller.RequireDrop())
			{
				// A gap is the number of calls between two true results. 300 gaps must reach both
				// the min and the max period.
				gaps.Add(i - last);
				last = i;
			}
		Assert.Equal(min, gaps.Min());
		Assert.Equal(max, gaps.Max());
	}

	[Fact]
	public void DifficultyRisesWithTheWavesAndTheBeatQuickens()
	{
		using var game = new Game();
		var settings = GameController.settings;
		// With one beat between waves, waiting (wavesPerDifficulty × 2 + 1) beats spawns enough
		// waves for at least one difficulty step.
		SpawnController.Instance.beatsBetweenWaves = 1;
		float beat = Beat.wholeBeatLength;
		StartRound(game);
		game.Run("wait " + (settings.wavesPerDifficulty * 2 + 1) * beat);
		Assert.True(GameContext.current.difficultyLevel >= 1);
		Assert.Contains("Game:DifficultyUp 1", game.Log);
		// The tempo is a linear blend from start to max by level / maxDifficulty, truncated. For
		// example, start 100, max 160 and level 1 of 10 give 106.
		int bpm = (int)Mathf.Lerp(settings.bpmStart, settings.bpmMax, (float)GameContext.current.difficultyLevel / settings.maxDifficulty);
		Assert.Equal(bpm, Beat.Instance.bpm);
		Assert.Equal(60f / bpm, Beat.wholeBeatLength, 3);
		Assert.True(Beat.wholeBeatLength < beat);

		// maxDifficulty more steps from any level put the blend at its end, so the tempo reaches
		// the max.
		for (int i = 0; i < settings.maxDifficulty; i++) GameController.Instance.IncreaseDifficulty();
		Assert.Equal(settings.bpmMax, Beat.Instance.bpm);
	}

	[Fact]
	public void AnInvaderItsShotAndACoinReachingTheShipInOneStepEndTheRoundOnce()
	{
		using var game = new Game();
		StartRound(game);
		var at = PlayerController.Instance.ship.transform.position;
		var enemy = PoolManager.Instance.enemies.invaders[0].Get();
		enemy.Init(Enemy.ItemType.None, 5, EnemyType.Invader, 1, 0, false, 0, 1f);
		enemy.SetActiveInPlay();
		enemy.transform.position = at;
		var bullet = PoolManager.Instance.bullets.enemy.Get();
		bullet.transform.position = at;
		bullet.Fire(enemy);
		// A coin also lands on the ship in the same step as the invader and its bullet.
		PoolManager.Instance.powerups.GetPool(PowerupType.Coin).Get().transform.position = at;
		game.Run("release", "wait 4");
		var log = game.Log;
		// Three hits at once destroy the player only once, and the coin is not collected after
		// death.
		Assert.Equal(1, Count(log, "Player destroyed"));
		Assert.DoesNotContain("Collected Coin", log);
		// The ending state comes before the screenshot, which comes before game over.
		Assert.True(log.IndexOf("Entering state GameEndingState") < log.IndexOf("Saved screenshot"));
		Assert.True(log.IndexOf("Saved screenshot") < log.IndexOf("Entering state GameOverState"));
	}

	[Fact]
	public void ShakesDuringTheShotsKicksLeaveTheCameraWhereItStarted()
	{
		using var game = new Game();
		var camera = CameraController.Instance.transform;
		var start = camera.localPosition;
		StartRound(game);
		// the finger sweeps until the round is over
		for (int i = 0; i < 60 && !game.Log.Contains("Entering state GameOverState"); i++)
			game.Run("move " + (i % 2 * 440 + 100) + " 260", "wait 0.5");
		Assert.Contains("destroyed (Shot)", game.Log);
		Assert.Contains("Entering state GameOverState", game.Log);
		// Every shake and kick must leave the camera exactly where it started.
		Assert.Equal(start, camera.localPosition);
	}
}
