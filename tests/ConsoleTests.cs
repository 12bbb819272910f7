/*
 * Opens the code console with three quick clicks on the title's activator, then checks how the fps
 * and ghost codes reach their listeners, that slow clicks keep the console shut, and that closing
 * it without a code changes nothing.
 */
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class ConsoleTests
{
	const string Activator = "click UIController/title/codeActivator";

	/// <summary>
	/// Asserts that the console is open after the three clicks and shut again half a second after
	/// the code is entered, so every test that calls this also checks the opening and the closing.
	/// </summary>
	static void Enter(Game game, string code)
	{
		game.Run(Activator, Activator, Activator);
		Assert.StartsWith("+ codeEntry", game.Show("UIController/codeEntry"));
		// no code: the console's close button
		if (code != null) game.Run("type " + code, "enter");
		else game.Run("click UIController/codeEntry/doomed/closeButton");
		game.Run("wait 0.5");
		Assert.StartsWith("- codeEntry", game.Show("UIController/codeEntry"));
	}

	/// <summary>
	/// A leading + in show output marks an active object, as the asserts on codeEntry show, so this
	/// asks whether the fps camera is on.
	/// </summary>
	static bool FirstPerson(Game game) => game.Show("MutatorService").Contains("+ fpsCamera");

	[Fact]
	public void ThreeQuickClicksOpenTheConsoleAndItsCodesReachTheirListeners()
	{
		using var game = new Game();
		Enter(game, "fps");
		Assert.True(FirstPerson(game));
		// The same code a second time turns first-person view off again, so fps toggles rather
		// than only switching on.
		Enter(game, "fps");
		Assert.False(FirstPerson(game));
		Enter(game, "ghost");
		Assert.True(ShipService.Instance.isUnlocked(Resources.Load<ShipData>("Ships/Ghost")));
		Assert.Contains("shipName: Ghost", game.Show("UIController/secretUnlock"));
	}

	[Fact]
	public void SlowClicksDoNotOpenTheConsole()
	{
		using var game = new Game();
		// Gaps of 0.6 seconds between clicks are too long for the three to count as one opening
		// gesture, so the console stays shut.
		game.Run(Activator, "wait 0.6", Activator, "wait 0.6", Activator);
		Assert.StartsWith("- codeEntry", game.Show("UIController/codeEntry"));
	}

	[Fact]
	public void AnEmptyCodeClosesTheConsoleAndChangesNothing()
	{
		GameAnalytics.events.Clear();
		using var game = new Game();
		Enter(game, null);
		Assert.DoesNotContain(GameAnalytics.events, e => e.StartsWith("design Console:Code") || e.StartsWith("design Mutator") || e.StartsWith("design Secret"));
		Assert.False(FirstPerson(game));
		Assert.StartsWith("- secretUnlock", game.Show("UIController/secretUnlock"));
	}
}
