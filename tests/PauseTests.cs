// The pause button and going to the background during a round stop time; resume counts down.
using UnityEngine;
using Xunit;

public class PauseTests
{
	[Fact]
	public void ThePauseButtonAndTheBackgroundStopTheRoundAndResumeCountsDown()
	{
		using var game = new Game();
		// A touch followed by a move starts a round.
		game.Run("touch 320 200", "move 330 260", "wait 1");
		Assert.Contains("+ pauseButton", game.Show("UIController/pause"));

		game.Run("click UIController/pause/pauseButton", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		var pause = game.Show("UIController/pause");
		Assert.Contains("+ pauseMenu", pause);
		Assert.Contains("+ overlay", pause);
		// The beat count must stay unchanged while time is stopped.
		var beat = Beat.wholeBeatNormal;
		game.Run("wait 2");
		Assert.Equal(beat, Beat.wholeBeatNormal);

		// Resume hides the menu and counts down from 3. At 1.5 seconds it shows 2 while time is
		// still stopped.
		game.Run("click UIController/pause/pauseMenu/resumeButton", "wait 1.5");
		pause = game.Show("UIController/pause");
		Assert.Contains("- pauseMenu", pause);
		Assert.Contains("+ countdownText: 2", pause);
		Assert.Equal(0f, Time.timeScale);
		game.Run("wait 2");
		Assert.Contains("- overlay", game.Show("UIController/pause"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameController.Instance.isPlaying);

		// Going to the background stops time and shows the overlay without the menu. Resuming
		// counts down again before play continues.
		game.Run("pause", "wait 2");
		Assert.Equal(0f, Time.timeScale);
		pause = game.Show("UIController/pause");
		Assert.Contains("+ overlay", pause);
		Assert.Contains("- pauseMenu", pause);
		game.Run("resume", "wait 4");
		Assert.Contains("- overlay", game.Show("UIController/pause"));
		Assert.Equal(1f, Time.timeScale);
	}
}
