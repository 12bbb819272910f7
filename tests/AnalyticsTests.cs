/*
 * Checks that one played round followed by opening the free gift sends the expected analytics
 * events, with the first three in order, and that each event is also echoed to the game's console
 * output.
 */
using GameAnalyticsSDK;
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void TheGamesEventsReachTheAnalyticsStandIn()
	{
		// The event list is static and outlives each Game, so it is cleared first; otherwise
		// GetRange(0, 3) would see events left by earlier tests.
		GameAnalytics.events.Clear();
		using var game = new Game();
		game.Run("touch 320 200", "move 325 230", "move 330 260", "wait 40", "release", "wait 1", "click UIController/gameOver/getGift/actionButton");
		var context = GameContext.current;
		Assert.Equal(new[] { "design Game:Start", "design Ship:Play:comet", "progression GAProgressionStatusStart classic:comet" },
			GameAnalytics.events.GetRange(0, 3));
		Assert.Contains("progression GAProgressionStatusComplete classic:comet score " + context.score, GameAnalytics.events);
		Assert.Contains("resource GAResourceFlowTypeSource " + context.coinsCollected + " coins reward:play", GameAnalytics.events);
		Assert.Contains("design Gift:Open", GameAnalytics.events);
		Assert.Contains("GameAnalytics: design Gift:Open", game.Log);
	}
}
