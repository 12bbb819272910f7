/*
 * Checks the secret ships and achievements. Each kind of ShipSecret is met through GameTriggers
 * calls or a played round, and then AssertUnlocked or AssertLocked waits a second and reads the
 * secret unlock screen and ShipService. The achievement tests clear the shared step table first
 * and compare it with the counters and the log.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using Xunit;

public class SecretTests
{
	static ShipData Ship(string name) => Resources.Load<ShipData>("Ships/" + name);
	/// <summary>
	/// Single throws unless exactly one secret of that type exists.
	/// </summary>
	static T Secret<T>() where T : ShipSecret => AchievementService.Instance.secretShips.OfType<T>().Single();

	// the ship is the player's and the secret unlock screen shows it at the (re)loaded round
	static void AssertUnlocked(Game game, string ship)
	{
		game.Run("wait 1");
		Assert.StartsWith("+ secretUnlock", game.Show("UIController/secretUnlock"));
		Assert.Contains("shipName: " + ship, game.Show("UIController/secretUnlock"));
		Assert.True(ShipService.Instance.isUnlocked(Ship(ship)));
		Assert.Contains("Loaded ship " + ship.ToLower(), game.Log);
	}

	static void AssertLocked(Game game, string ship)
	{
		game.Run("wait 1");
		Assert.StartsWith("- secretUnlock", game.Show("UIController/secretUnlock"));
		Assert.False(ShipService.Instance.isUnlocked(Ship(ship)));
	}

	[Fact]
	public void ARoundCountsAndReportsAchievementsAndASecretMetInPlayShowsAtTheNextRound()
	{
		PlayGameServices.achievementSteps.Clear();
		using var game = new Game();
		var score = Secret<ScorePointsSecret>();
		// The wide range lets any scoring round complete the secret.
		score.minPoints = 1;
		score.maxPoints = 100000;
		game.Run("touch 320 200", "move 325 230", "move 330 260", "wait 40", "release", "wait 1");
		Assert.Contains("Entering state GameOverState", game.Log);
		Assert.True(score.isComplete);
		// A secret met during play isn't shown until the next round starts.
		Assert.StartsWith("- secretUnlock", game.Show("UIController/secretUnlock"));
		var kills = CounterService.Instance.Get("ACHIEVEMENT_kill_invaders");
		Assert.True(kills > 0);
		// Steps are reported as a percentage of 500 kills, in integer maths. For example, 37 kills
		// give 7.
		Assert.Equal(kills * 100 / 500, PlayGameServices.achievementSteps["kill_invaders"]);
		Assert.Contains("GPG Achievement Increment success ID kill_invaders", game.Log);

		game.Run("click UIController/gameOver/buttons/playButton");
		AssertUnlocked(game, "Wraith");
	}

	[Fact]
	public void CodeSecretNeedsOneOfItsCodes()
	{
		using var game = new Game();
		// A code that isn't one of the secret's codes leaves Ghost locked.
		SecretCodeService.Instance.SubmitCode("doom_ghos");
		AssertLocked(game, "Ghost");
	}

	[Fact]
	public void SetSecretNeedsEveryShipOfTheSetPlayedWhileOwned()
	{
		using var game = new Game();
		GameTriggers.GameStart(Ship("Comet"));
		Assert.Contains("Secret:Progress:secret_set", game.Log);
		game.Run("wait 0.2");
		var flash = UIController.Instance.flash.sprite.color;
		Assert.True(flash.r < 0.5f && flash.a > 0.5f, "the progress flash shows");
		// Sparrow isn't owned yet, so starting with it doesn't complete the set. After Unlock, the
		// same start does.
		GameTriggers.GameStart(Ship("Sparrow"));
		AssertLocked(game, "Phantom");
		ShipService.Instance.Unlock(Ship("Sparrow"), false);
		GameTriggers.GameStart(Ship("Sparrow"));
		AssertUnlocked(game, "Phantom");
	}

	[Fact]
	public void SequenceSecretNeedsTheTriggerShipChosenRightAfterARoundWithThePrereqShip()
	{
		using var game = new Game();
		// In the first sequence a Comet round falls between the Pixel round and the selections. In
		// the second, the selections follow the Pixel round directly.
		GameTriggers.GameEnd(Ship("Pixel"), 5);
		GameTriggers.GameEnd(Ship("Comet"), 5);
		GameTriggers.ShipSelect(Ship("Random"));
		AssertLocked(game, "Shade");
		GameTriggers.GameEnd(Ship("Pixel"), 5);
		GameTriggers.ShipSelect(Ship("Comet"));
		GameTriggers.ShipSelect(Ship("Random"));
		AssertUnlocked(game, "Shade");
	}

	[Theory]
	[InlineData(12, false)]
	[InlineData(13, true)]
	[InlineData(14, false)]
	public void ScoreSecretNeedsAScoreInItsRange(int points, bool unlocks)
	{
		using var game = new Game();
		GameTriggers.GameEnd(Ship("Comet"), points);
		if (unlocks) AssertUnlocked(game, "Wraith"); else AssertLocked(game, "Wraith");
	}

	[Fact]
	public void GameAchievementsCompleteOnce()
	{
		PlayGameServices.achievementSteps.Clear();
		using var game = new Game();
		for (int i = 0; i < 60; i++) GameTriggers.CollectPowerup(PowerupType.DoubleCoin);
		GameTriggers.GameEnd(Ship("Comet"), 150);
		GameTriggers.GameEnd(Ship("Comet"), 150);
		// The coin counter stops at 100 although 60 pickups are fed.
		Assert.Equal(100, CounterService.Instance.Get("ACHIEVEMENT_collect_coins"));
		Assert.Equal(100, PlayGameServices.achievementSteps["collect_coins"]);
		Assert.Single(Regex.Matches(game.Log, "Completed achievement collect_coins"));
		// Two rounds of 150 complete the score-100 achievement only once.
		Assert.Single(Regex.Matches(game.Log, "Achievement:Complete:score_100\n"));
	}
}
