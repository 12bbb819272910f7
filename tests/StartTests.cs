/*
 * Boots a fresh Game and checks, from its log and a dump of the title, the scene order at startup
 * and what the title first shows.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashLoadsTheGameAndTheTitleShowsButtonsCoinsAndVersion()
	{
		using var game = new Game();
		var log = game.Log;
		Assert.True(log.IndexOf("Scene 0: splash") < log.IndexOf("Scene 1: game"));
		Assert.True(log.IndexOf("Scene 1: game") < log.IndexOf("Entering state GameTitleState"));
		var title = game.Show("UIController/title");
		Assert.Contains("+ shopButton", title);
		Assert.Contains("+ optionsButton", title);
		Assert.Contains("text: 0", title);
		Assert.Contains("text: " + VersionInfo.Version, title);
	}
}
