/*
 * Plays rounds and also calls the prize service directly, to check what the game-over screen
 * offers and pays: the free gift, the prize ship, the rewarded video, the review request, the
 * preview ship's failed purchase, sharing and the cross-over link. Round and Again drive play;
 * they count "Entering state GameOverState" in the shared log, so each call waits only for a game
 * over that comes after it starts. Several tests set claim times and counters on PlayerProfile
 * before playing, to steer which offer the game over shows.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	// a finger parks the ship until an invader or a shot ends the round
	internal static Game Round(Game game)
	{
		// The count is taken before playing because the log keeps every earlier round's lines.
		int ends = Count(game.Log, "Entering state GameOverState");
		game.Run("touch 320 200", "move 330 260");
		// Up to 30 waits of 4 seconds, 120 seconds of game time in all, before the assert below
		// reports that the round did not end.
		for (int i = 0; i < 30 && Count(game.Log, "Entering state GameOverState") == ends; i++) game.Run("wait 4");
		Assert.True(Count(game.Log, "Entering state GameOverState") > ends, "the round did not end");
		return game.Run("release", "wait 0.5");
	}

	internal static Game Again(Game game) => Round(game.Run("click UIController/gameOver/buttons/playButton", "wait 1"));

	/// <summary>
	/// Counts the occurrences of part by how much shorter the text gets without them; for example,
	/// two occurrences of a 5-character part shorten it by 10, and 10 / 5 gives 2.
	/// </summary>
	static int Count(string text, string part) => (text.Length - text.Replace(part, "").Length) / part.Length;

	static ShipData Ship(string name) => Resources.Load<ShipData>("Ships/" + name);

	[Fact]
	public void AfterTheFirstRoundTheGiftPaysSwitchesMissionsOnAndThePrizeGivesAShip()
	{
		using var game = Round(new Game());
		Assert.Contains("+ actionLabel: Free Gift!", game.Show("UIController/gameOver/getGift"));
		Assert.False(PlayerProfile.MissionsEnabled());
		// The later checks are relative to this figure: the gift adds 150, and after the prize the
		// total is only 50 above it, so the prize costs 100.
		int coins = PlayerProfile.GetCoins();

		game.Run("click UIController/gameOver/getGift/actionButton", "click UIController/gift/collectButton", "wait 3");
		Assert.Contains("+ prizeAmount: 150", game.Show("UIController/gift"));
		game.Run("click UIController/gift/continueButton");
		Assert.Contains("Dialog: Enable Reminders?", game.Log);
		game.Run("answer Yes", "wait 0.5");
		Assert.Equal(coins + 150, PlayerProfile.GetCoins());
		Assert.True(PlayerProfile.MissionsEnabled());
		Assert.True(OptionsService.HasConfiguredNotifications());
		Assert.Contains("+ infoLabel: 5h 59m to free gift", game.Show("UIController/gameOver/getGift"));
		Assert.Contains("+ actionLabel: Get Prize!", game.Show("UIController/gameOver/getPrize"));

		game.Run("click UIController/gameOver/getPrize/actionButton", "click UIController/prize/buttonGrid/claimButtonGridSlot/claimButton", "wait 5");
		var prize = game.Show("UIController/prize");
		Assert.Contains("+ resultText: New Ship Unlocked!", prize);
		Assert.Contains("+ prizeName: Sparrow", prize);
		Assert.Equal(coins + 50, PlayerProfile.GetCoins());
		game.Run("click UIController/prize/buttonGrid/playButtonGridSlot/playButton", "wait 1");
		Assert.Contains("Loaded ship sparrow", game.Log);
		Assert.Contains("+ missionsButton", game.Show("UIController/title"));
	}

	[Fact]
	public void TheVideoAndTheReviewPayCoins()
	{
		using var game = Round(new Game());
		// A claim time of now makes the gift wait its full period, so game overs in this session
		// cannot offer it.
		PlayerProfile.SetGiftClaimTime(DateTime.Now);
		Again(game);
		// once the gift has been offered, the next game over of the session offers the video
		Again(game).Run("wait 1.5");
		Assert.Contains("+ actionLabel: Earn Coins!", game.Show("UIController/gameOver/watchVideo"));
		int coins = PlayerProfile.GetCoins();
		// Sends the button's handler by name instead of clicking the button.
		game.Run("send UIController/gameOver OnClick_WatchVideo", "wait 3");
		Assert.Contains("Supersonic: showing rewarded video for coins", game.Log);
		Assert.Contains("+ infoLabel: Earned 60c", game.Show("UIController/gameOver/watchVideo"));
		Assert.Equal(coins + 60, PlayerProfile.GetCoins());

		// These counter values make the next game over offer the review request rather than the
		// other prompts.
		PlayerProfile.SetReviewRequestCounter(4);
		PlayerProfile.SetShipPreviewSessionCounter(0);
		PlayerProfile.SetShareAttractCounter(0);
		Again(game).Run("wait 1.5");
		Assert.Contains("+ actionLabel: Pew pew?", game.Show("UIController/gameOver/writeReview"));
		coins = PlayerProfile.GetCoins();
		game.Run("send UIController/gameOver OnClick_WriteReview", "wait 1.5");
		Assert.Contains("Dialog: Enjoying Astro Attack?", game.Log);
		game.Run("answer Review", "wait 4.5");
		Assert.Contains("+ infoLabel: Thanks! Have 200c!", game.Show("UIController/gameOver/writeReview"));
		Assert.Equal(coins + 200, PlayerProfile.GetCoins());
		Assert.True(PlayerProfile.HasLeftReview());
	}

	[Fact]
	public void APreviewShipIsTriedFreeThenItsPurchaseEndsInTheErrorDialog()
	{
		// With testPaid false the purchase of the preview ship fails, which leads to the Purchase
		// Error dialog asserted below.
		IAP.testPaid = false;
		using var game = new Game();
		// A fresh claim time keeps the gift out of the game over, and the session counter of 2
		// brings the preview ship up.
		PlayerProfile.SetGiftClaimTime(DateTime.Now);
		PlayerProfile.SetShipPreviewSessionCounter(2);
		PlayerProfile.Unlock(Ship("Sparrow"), false);
		PlayerProfile.Unlock(Ship("Hornet"), false);
		// no mission done to take the preview's place
		MissionTests.Give(0, "shoot", "MISSION_90", 0);
		MissionTests.Give(1, "shield", "MISSION_91", 0);
		MissionTests.Give(2, "score", "MISSION_92", 0);
		Round(game);
		var preview = game.Show("UIController/gameOver/previewShip");
		Assert.Contains("+ previewActionLabel: Try free!", preview);
		Assert.Contains("NovaModel(Clone)", preview);

		Round(game.Run("send UIController/gameOver OnClick_PlayPreviewShip", "wait 1"));
		Assert.Contains("Loaded ship nova", game.Log);
		// Carriage returns are removed so that the multi-line expectations below, written with \n
		// alone, match on any platform.
		preview = game.Show("UIController/gameOver/previewShip").Replace("\r", "");
		Assert.Contains("+ previewActionLabel: Buy now!", preview);
		// The deeper indentation puts the text under buyButton, so this checks the price shown on
		// the buy button itself.
		Assert.Contains("+ buyButton\n    + text: $0.99", preview);
		game.Run("send UIController/gameOver OnClick_BuyPreviewShip");
		Assert.Contains("Dialog: Buy Nova?", game.Log);
		game.Run("answer Yes", "wait 1");
		Assert.Contains("Dialog: Purchase Error", game.Log);
		Assert.False(PlayerProfile.isUnlocked(Ship("Nova")));
		// After the failed purchase Nova stays locked and the active ship is still the starting
		// one.
		Assert.Equal("comet", PlayerProfile.GetActiveShipID());
	}

	[Fact]
	public void ShareSendsTheRoundsScreenshotAndTheCrossOverLinkOpens()
	{
		string folder;
		// The first game only stores the claim time and the active ship and saves them; the second
		// game is started on the same folder, so it begins with those saved values.
		using (var first = new Game())
		{
			PlayerProfile.SetGiftClaimTime(DateTime.Now);
			PlayerProfile.SetActiveShip(Ship("Pixel"));
			Host.Save();
			folder = first.folder;
		}
		using var game = Round(new Game(folder));
		game.Run("click UIController/gameOver/buttons/shareButton", "wait 0.5");
		Assert.Contains("+ share\n  + image", game.Show("UIController/share").Replace("\r", ""));
		// The share panel must show the very texture taken as the round's screenshot, not a copy
		// of it.
		Assert.Same(UIController.Instance.share.screenshotTexture, UIController.Instance.share.shareTexture.mainTexture);
		game.Run("click UIController/share/shareButton");
		Assert.Contains("SPAndroidShare: share 'Astro Attack' text 'I just scored " + GameContext.current.score, game.Log);

		Assert.Contains("+ name: Pixel Game", game.Show("UIController/gameOver/crossOverLink"));
		game.Run("send UIController/gameOver/crossOverLink OnClick_Get", "wait 1.5");
		Assert.Contains("OpenURL market://details?id=com.example.pixelgame", game.Log);
		Assert.True(PlayerProfile.HasClickedCrossover("pixel"));
	}

	// the winnable ships: Sparrow the starter, Hornet the launch feature's, Nova
	[Theory]
	[InlineData("Sparrow", "prize", 0, "Hornet", true, 0)]
	[InlineData("Sparrow Hornet", "prize launch", 5, "Nova", true, 0)]
	[InlineData("Sparrow Hornet Nova", "prize launch", 2, null, false, 3)]
	public void ThePrizeGivesANewShipOrCountsALossTowardTheStreakBreaker(string owned, string claimed, int losses, string ship, bool isNew, int lossesAfter)
	{
		using var game = new Game();
		foreach (var name in owned.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			PlayerProfile.Unlock(Ship(name), false);
		PlayerProfile.SetPrizeLossCount(losses);
		if (claimed.Contains("prize")) PlayerProfile.SetHasClaimedPrize();
		if (claimed.Contains("launch")) PlayerProfile.SetFeatureClaimed("launch");
		// 130 coins cover the prize; claiming it leaves 30, which the last assert shows is no
		// longer enough.
		PlayerProfile.SetCoins(130);
		Assert.True(PrizeService.Instance.CanAffordPrize());

		var won = PrizeService.Instance.ClaimPrize(out bool wasNew);
		if (ship != null) Assert.Equal(ship, won.shipName);
		Assert.Equal(isNew, wasNew);
		Assert.True(PlayerProfile.isUnlocked(won));
		Assert.Equal(lossesAfter, PlayerProfile.GetPrizeLossCount());
		Assert.Equal(30, PlayerProfile.GetCoins());
		Assert.False(PrizeService.Instance.CanAffordPrize());
	}

	[Theory]
	[InlineData(5.9, false)]
	[InlineData(5.95, true)]
	public void TheGiftWaitsItsPeriod(double hoursAgo, bool claimable)
	{
		using var game = new Game();
		PlayerProfile.SetGiftClaimTime(DateTime.Now.AddHours(-hoursAgo));
		Assert.Equal(claimable, PrizeService.Instance.CanClaimGift());
		if (!claimable) return;
		int paid = PrizeService.Instance.ClaimGift();
		Assert.Contains(paid, GameController.settings.coinRewards.Select(t => t.reward));
		// The coin total equals the payout alone, so a fresh game's profile starts with no coins.
		Assert.Equal(paid, PlayerProfile.GetCoins());
		Assert.False(PrizeService.Instance.CanClaimGift());
	}
}
