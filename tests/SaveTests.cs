/*
 * Plays a round, takes the gift, unlocks a secret ship by code and changes three options. It then
 * saves, restarts from the same folder and checks the best score, the unlocked ship and that the
 * title, options and missions screens show the same text. Screens collects that text by visiting
 * each screen and returning to the title.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
	const string Activator = "click UIController/title/codeActivator";

	// what the title, the options and the missions screens show
	static string Screens(Game game)
	{
		var shown = game.Show("UIController/title/coins");
		game.Run("click UIController/title/optionsButton", "wait 0.5");
		shown += game.Show("UIController/options");
		game.Run("click UIController/options/backButton", "click UIController/title/missionsButton", "wait 0.5");
		// Only objective and counter lines are kept from the missions screen, so the text compared
		// covers the mission goals and their progress.
		shown += string.Join("\n", game.Show("UIController/missions").Split('\n').Where(l => l.Contains("objectiveText") || l.Contains("counter")));
		game.Run("click UIController/missions/backButton");
		return shown;
	}

	[Fact]
	public void CoinsBestScoreShipsOptionsAndMissionsSurviveARestart()
	{
		string folder, shown;
		int best;
		using (var game = new Game())
		{
			folder = game.folder;
			// The three activator taps open code entry, and the typed code unlocks the ghost ship
			// before the options are changed.
			game.Run("touch 320 200", "move 325 230", "move 330 260", "wait 40", "release", "wait 1",
				"click UIController/gameOver/getGift/actionButton", "wait 1", "click UIController/gift/collectButton", "wait 3",
				"click UIController/gift/continueButton", "wait 1", "answer No", "click UIController/gameOver/buttons/playButton", "wait 2",
				Activator, Activator, Activator, "type ghost", "enter", "wait 1", "click UIController/secretUnlock/playButton",
				"click UIController/title/optionsButton", "click UIController/options/soundButton",
				"click UIController/options/backgroundBrightnessButton", "click UIController/options/controlSensitivityButton",
				"click UIController/options/backButton");
			best = PlayerProfile.GetBestScore();
			shown = Screens(game);
			Host.Save();
		}
		using (var game = new Game(folder))
		{
			// best is checked to be above zero after the restart, so the comparison isn't two
			// zeros.
			Assert.True(best > 0);
			Assert.Equal(best, PlayerProfile.GetBestScore());
			Assert.Contains("Loaded ship ghost", game.Log);
			Assert.True(ShipService.Instance.isUnlocked(Resources.Load<ShipData>("Ships/Ghost")));
			Assert.Equal(shown, Screens(game));
		}
	}
}
