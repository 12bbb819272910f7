/*
 * Drives the title screen through Game script commands and checks what each button leaves in the
 * log or in a UI dump. Two tests save state in one Game and reopen its folder in a second, so
 * profile values set first, such as a best score or gift claim time, are seen at the next start.
 */
using System;
using Prime31;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TitleShowsMissionsTheSubmittedScoreAchievementsAndMailsFeedback()
	{
		// Clears the best scores kept on the type, so a score left by another test can't match the
		// one asserted below.
		PlayGameServices.bestScores.Clear();
		string folder;
		int best;
		using (var game = new Game())
		{
			game.Run("touch 320 700", "move 330 760");
			// Waits in 5-second steps, at most 24 times (120 seconds), until the log shows the
			// game-over state.
			for (int i = 0; i < 24 && !game.Log.Contains("Entering state GameOverState"); i++) game.Run("wait 5");
			game.Run("release");
			Assert.Contains("Entering state GameOverState", game.Log);
			best = PlayerProfile.GetBestScore();
			Assert.True(best > 0);
			// As the missions-button theory below checks, a claimed gift makes the missions button
			// show on the next title.
			PlayerProfile.SetGiftClaimTime(DateTime.Now);
			folder = game.folder;
			Host.Save();
		}
		using var again = new Game(folder);
		again.Run("click UIController/title/leaderboardButton");
		Assert.Contains("PlayGameServices: " + GameSocialService.Instance.activeLeaderboardId + " best " + best, again.Log);
		again.Run("wait 4.1", "click UIController/title/achievementsButton");
		Assert.Contains("PlayGameServices: achievements", again.Log);
		again.Run("wait 4.1", "click UIController/title/themeWidgetContainer/feedbackButton", "answer Yes");
		Assert.Contains("OpenURL mailto:" + GameController.settings.feedbackEmail, again.Log);

		again.Run("click UIController/title/missionsButton");
		var missions = again.Show("UIController/missions");
		Assert.Contains("+ missions", missions);
		// Split gives one more piece than there are matches, so subtracting one counts the
		// objective texts, expected to be three.
		Assert.Equal(3, missions.Split("objectiveText: ").Length - 1);
		// Carriage returns are removed first, so an empty objective text is caught whatever line
		// ending the dump uses.
		Assert.DoesNotContain("objectiveText: \n", missions.Replace("\r", ""));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheMissionsButtonShowsOnceMissionsAreOn(bool giftClaimed)
	{
		string folder;
		using (var game = new Game())
		{
			if (giftClaimed) PlayerProfile.SetGiftClaimTime(DateTime.Now);
			folder = game.folder;
			Host.Save();
		}
		using var again = new Game(folder);
		// Without a claimed gift the dump must mark the button "-", with one "+".
		Assert.Contains((giftClaimed ? "+" : "-") + " missionsButton", again.Show("UIController/title"));
	}

	[Theory]
	[InlineData("leaderboardButton", "PlayGameServices: leaderboards")]
	public void TheWaitCoverLiftsAfterTheGameServiceScreen(string button, string shown)
	{
		using var game = new Game();
		game.Run("click UIController/title/" + button);
		Assert.Contains(shown, game.Log);
		Assert.Contains("+ dialog", game.Show("UIController/dialog"));
		// Invariant culture keeps a decimal point in the wait command in any locale; waiting 0.1
		// past the wait time puts the cover's end inside the wait.
		game.Run("wait " + (GameController.settings.leaderboardWaitTime + 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Contains("- dialog", game.Show("UIController/dialog"));
	}

	[Fact]
	public void FeedbackMailOpensOnlyWhenConfirmed()
	{
		using var game = new Game();
		game.Run("click UIController/title/themeWidgetContainer/feedbackButton", "answer No");
		Assert.Contains("Dialog: Feedback", game.Log);
		Assert.DoesNotContain("OpenURL mailto:", game.Log);
		// The touch and drag near the top is expected to hide the widget container, so this second
		// click must not open another Feedback dialog.
		game.Run("touch 320 200", "move 330 260", "wait 0.1", "click UIController/title/themeWidgetContainer/feedbackButton");
		Assert.Contains("- themeWidgetContainer", game.Show("UIController/title"));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(game.Log, "Dialog: Feedback"));
	}
}
