/*
 * Drives the options screen by clicking its buttons, then checks the labels, the log, the
 * background colour, options kept over a restart and the reminder notifications. OpenOptions
 * clears the shared notification list, makes or reuses a Game and clicks the title's options
 * button, so each test starts on the options screen. Restart tests call Host.Save and reopen the
 * same folder.
 */
using System;
using Prime31;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	/// <summary>
	/// Every click is this path plus the button name.
	/// </summary>
	const string Options = "UIController/options/";

	/// <summary>
	/// Passing a game reopens options on it; the restart test uses this with a Game built from the
	/// saved folder. Null makes a new Game.
	/// </summary>
	static Game OpenOptions(Game game = null)
	{
		// Cleared before the game starts, so notifications left by an earlier test aren't counted.
		EtceteraAndroid.notifications.Clear();
		game = game ?? new Game();
		game.Run("click UIController/title/optionsButton");
		return game;
	}

	[Fact]
	public void OptionsSwitchSettingsRestoreNothingAndMailSupport()
	{
		using var game = OpenOptions();
		PlayerProfile.SetGiftClaimTime(DateTime.Now);
		// Each click moves its option one step from its default: sound off, reminders on, darker
		// backgrounds, faster controls.
		game.Run("click " + Options + "soundButton", "click " + Options + "reminderButton",
			"click " + Options + "backgroundBrightnessButton", "click " + Options + "controlSensitivityButton");
		var shown = game.Show("UIController/options");
		foreach (var text in new[] { "Sound Off", "Reminders On", "Darker Backgrounds", "Control Speed Faster" })
			Assert.Contains("text: " + text, shown);
		// Turning reminders on registers for push notifications.
		Assert.Contains("Registered for push notifications", game.Log);

		game.Run("click " + Options + "creditsButton");
		Assert.Contains("+ credits", game.Show("UIController/credits"));
		game.Run("click UIController/credits/backButton");

		// Restore asks for confirmation first. The 5.1 second wait lets the restore run to its end
		// with nothing to restore.
		game.Run("click " + Options + "restoreButton", "answer Yes", "wait 5.1");
		Assert.Contains("Dialog: Restore Purchases", game.Log);
		Assert.Contains("IAP: no purchases to restore", game.Log);
		// Only the log after "Restoring purchases" is searched, so the achievements must load
		// after the restore starts. If that line is absent, IndexOf gives -1 and Substring throws.
		Assert.Contains("Loading game achievements", game.Log.Substring(game.Log.IndexOf("Restoring purchases")));
		Assert.False(PlayerProfile.HasMadePurchase());

		game.Run("click " + Options + "supportButton", "answer Yes");
		// Support opens a mail link to the address in the settings.
		Assert.Contains("OpenURL mailto:" + GameController.settings.supportEmail, game.Log);

		// After switching to Spanish, the same options show Spanish labels.
		game.Run("click " + Options + "languageButton", "click UIController/language/Spanish", "click UIController/language/backButton");
		shown = game.Show("UIController/options");
		Assert.Contains("text: Sonido No", shown);
		Assert.Contains("text: Fondos", shown);
	}

	[Fact]
	public void BrightnessCyclesNormalDarkLightAndRecoloursTheBackground()
	{
		using var game = OpenOptions();
		var background = GameController.Instance.backgroundSprite;
		// The sum of the red, green and blue channels stands for brightness. It is compared after
		// each click.
		float normal = Sum(background.color);
		float Sum(Color c) => c.r + c.g + c.b;
		// Clicks once, then returns the label the button now shows.
		string Click()
		{
			game.Run("click " + Options + "backgroundBrightnessButton");
			return UIController.Instance.options.backgroundBrightnessButton.text.text;
		}
		Assert.Equal("Darker Backgrounds", Click());
		Assert.True(Sum(background.color) < normal);
		Assert.Equal("Lighter Backgrounds", Click());
		Assert.True(Sum(background.color) > normal);
		Assert.Equal("Normal Backgrounds", Click());
		// Three clicks bring the cycle back to the exact starting colour.
		Assert.Equal(normal, Sum(background.color));
	}

	[Fact]
	public void SensitivityCyclesUpToFastestThenFromSlowest()
	{
		using var game = OpenOptions();
		var labels = new string[5];
		for (int i = 0; i < 5; i++)
		{
			game.Run("click " + Options + "controlSensitivityButton");
			labels[i] = UIController.Instance.options.controlSensitivityButton.text.text;
		}
		// From Normal, five clicks go up to Fastest, wrap to Slowest, then climb back to Normal.
		Assert.Equal(new[] { "Faster", "Fastest", "Slowest", "Slower", "Normal" }, Array.ConvertAll(labels, l => l.Replace("Control Speed ", "")));
		Assert.Equal(ControlSensitivity.Normal, OptionsService.GetControlSensitivity());
	}

	[Fact]
	public void SoundRemindersAndLanguageSurviveARestart()
	{
		string folder;
		using (var game = OpenOptions())
		{
			// Before muting, the shoot sound shows in the log.
			Assert.Contains("Sound PlayerShoot", game.Log);
			game.Run("click " + Options + "soundButton", "click " + Options + "reminderButton", "click " + Options + "languageButton",
				"click UIController/language/Spanish");
			folder = game.folder;
			Host.Save();
		}
		using var again = OpenOptions(new Game(folder));
		var shown = again.Show("UIController/options");
		Assert.Contains("text: Sonido No", shown);
		Assert.Contains("text: Avisos Sí", shown);
		// With sound saved as off, the restarted game logs no shoot sound.
		Assert.DoesNotContain("Sound PlayerShoot", again.Log);
		// Saved reminders register for push again at start.
		Assert.Contains("Registered for push notifications", again.Log);
		again.Run("click " + Options + "languageButton", "click UIController/language/English", "click UIController/language/backButton");
		Assert.Contains("text: Sound Off", again.Show("UIController/options"));
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void AReminderWaitsOnlyWhileTheAppIsAwayAndAGiftIsComing(bool giftClaimed, int whileAway)
	{
		using var game = OpenOptions();
		if (giftClaimed) PlayerProfile.SetGiftClaimTime(DateTime.Now);
		game.Run("click " + Options + "reminderButton", "pause");
		Assert.Equal(whileAway, EtceteraAndroid.notifications.Count);
		// With a gift claimed just now, pausing schedules one reminder between a minute and a day
		// ahead. Without a claim it schedules none.
		if (giftClaimed) Assert.InRange(EtceteraAndroid.notifications[0].secondsFromNow, 60, 24 * 3600);
		game.Run("resume");
		// Resuming clears any pending reminder.
		Assert.Empty(EtceteraAndroid.notifications);
	}
}
