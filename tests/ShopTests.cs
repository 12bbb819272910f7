/*
 * Drives the shop by swiping the ship row and clicking its buttons. It checks the centred ship's
 * name, buttons, lock and secret marks, purchases with IAP.testPaid off or on, and selection.
 * OpenShop turns testPaid off before the game starts, so a purchase fails unless a test turns it
 * on. PaidPurchaseUnlocksTheShipForPlayAndCountsIt turns it back off in finally.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// ships in the shop row: comet, random, sparrow, hornet, nova, ghost, midas, pixel, phantom, shade, wraith
	static Game OpenShop()
	{
		IAP.testPaid = false;
		var game = new Game();
		game.Run("click UIController/title/shopButton", "wait 0.2");
		return game;
	}

	// a drag of a little more than one slot to the left, as a player swipes to the next ship
	static string Next(Game game, int slots = 1)
	{
		// Each swipe drags 220 pixels left and waits a tenth of a second for the row to settle.
		for (int i = 0; i < slots; i++) game.Run("touch 320 600", "move 100 600", "release", "wait 0.1");
		return game.Show("UIController/shop");
	}

	/// <summary>
	/// The ship the list has centred, read fresh on every use.
	/// </summary>
	static UIShipSlotItem Current => UIController.Instance.shop.shopList.current;

	[Fact]
	public void ShopSellsForBillingSharesLinksAndSelectsAShip()
	{
		using var game = OpenShop();
		Assert.Contains("+ shipName: Comet", game.Show("UIController/shop"));
		Assert.Contains("- crossOverInfo", game.Show("UIController/shop"));
		// Two of ten ships are unlocked at the start.
		Assert.Contains("text: 2/10", game.Show("UIController/shop/unlockCount"));

		Assert.Contains("+ shipName: Nova", Next(game, 4));
		Assert.Contains("+ buyButton\n    + text: $0.99", game.Show("UIController/shop").Replace("\r", ""));
		// With testPaid off the purchase fails, an error dialog shows and the unlocked count stays
		// 2/10.
		game.Run("click UIController/shop/buyButton", "answer Yes", "wait 0.2");
		Assert.Contains("IAP: purchase ship_nova not paid", game.Log);
		Assert.Contains("Dialog: Purchase Error", game.Log);
		Assert.Contains("text: 2/10", game.Show("UIController/shop/unlockCount"));

		// Three more swipes reach Pixel, which shows cross-over info.
		Assert.Contains("+ crossOverName: Pixel Game", Next(game, 3));
		game.Run("click UIController/shop/crossOverInfo/crossOverButton", "click UIController/shop/shareButton", "wait 1.1");
		// The cross-over button opens the store page for the other game.
		Assert.Contains("OpenURL market://details?id=com.example.pixelgame", game.Log);
		game.Run("click UIController/share/shareButton");
		Assert.Contains("Check out my Pixel", game.Log);

		game.Run("click UIController/shop/selectButton", "wait 0.5");
		Assert.Contains("Loaded ship pixel", game.Log);
		Assert.Equal("pixel", PlayerProfile.GetActiveShipID());
		// Selecting a ship closes the shop.
		Assert.Contains("- shop", game.Show("UIController/shop"));
	}

	[Theory]
	[InlineData(2, "Sparrow", "Locked", false, false)]
	[InlineData(4, "Nova", null, true, false)]
	[InlineData(5, "Hidden", "Locked", false, true)]
	[InlineData(7, "Pixel", "Select", false, false)]
	public void EachSwipeCentresTheNextShipAndShowsItsState(int slots, string name, string select, bool forSale, bool secret)
	{
		using var game = OpenShop();
		// One swipe, then slots − 1 more, so the row moves by slots in total.
		var shop = Next(game, 1);
		for (int i = 1; i < slots; i++) shop = Next(game);
		var s = UIController.Instance.shop;
		Assert.Contains("+ shipName: " + name, shop);
		Assert.Equal(select != null, s.selectButton.gameObject.activeSelf);
		if (select != null) Assert.Equal(select, s.selectButton.text.text);
		// The select button is enabled only when it reads Select.
		Assert.Equal(select == "Select", s.selectButton.isEnabled);
		Assert.Equal(forSale, s.buyButton.gameObject.activeSelf);
		Assert.Equal(select == "Locked", s.lockedIcon.gameObject.activeSelf);
		// A secret ship shows its secret mark in place of its model.
		Assert.Equal(secret, Current.secretMarket.activeSelf);
		Assert.Equal(!secret, Current.modelSpawn.gameObject.activeSelf);
	}

	[Fact]
	public void OnlyTheCentredShipIsHighlightedFromTheFirstOpening()
	{
		using var game = OpenShop();
		var items = UIController.Instance.shop.shopList.GetComponentsInChildren<UIShipSlotItem>();
		Assert.Equal("comet", Current.data.id);
		Assert.True(Current.selectedTween.gameObject.activeSelf);
		Next(game);
		Assert.Equal("random", Current.data.id);
		// After a swipe only the newly centred item keeps its highlight.
		foreach (var item in items) Assert.Equal(item == Current, item.selectedTween.gameObject.activeSelf);
	}

	[Fact]
	public void PaidPurchaseUnlocksTheShipForPlayAndCountsIt()
	{
		using var game = OpenShop();
		Next(game, 4);
		// testPaid goes back to false in finally, even if the click fails.
		IAP.testPaid = true;
		try { game.Run("click UIController/shop/buyButton", "answer Yes", "wait 1.1"); }
		finally { IAP.testPaid = false; }
		var shop = game.Show("UIController/shop");
		Assert.Contains("+ selectButton\n    + text: Select", shop.Replace("\r", ""));
		// The bought ship raises the unlocked count to 3/10 and becomes selectable.
		Assert.Contains("text: 3/10", shop);
		Assert.DoesNotContain("Purchase Error", game.Log);
		game.Run("click UIController/shop/selectButton", "wait 0.5");
		Assert.Equal("nova", PlayerProfile.GetActiveShipID());
	}
}
