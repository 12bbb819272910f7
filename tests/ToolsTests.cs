/*
 * Checks debug tools through key and send commands: pause, resolution cycling, screenshots and HUD
 * toggling in one test, and per-ship share-image generation in another. Each test deletes its
 * output files first, so only files made by this run are counted.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	[Fact]
	public void ScreenCaptureKeysPauseCycleTheResolutionShootAndToggleTheHud()
	{
		var folder = Path.Combine(Application.dataPath, "screenshots");
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
		using var game = new Game();
		game.Run("key P", "wait 0.1");
		Assert.True(TimeController.Instance.paused);
		// Pausing is expected to stop time fully, so the time scale reads zero.
		Assert.Equal(0f, Time.timeScale);
		game.Run("key P", "wait 0.5");
		Assert.False(TimeController.Instance.paused);
		game.Run("key R");
		Assert.Equal((640, 960), (Screen.width, Screen.height));
		game.Run("key S", "key A", "wait 0.5");
		Assert.True(File.Exists(Path.Combine(folder, "astroattack_1_640x960.png")));
		Assert.Equal(6, Directory.GetFiles(folder, "astroattack_2_*.png").Length);
		game.Run("key H");
		Assert.Null(GameObject.Find("UIController"));
		Assert.Null(GameObject.Find("DragInput"));
		game.Run("key H");
		Assert.NotNull(GameObject.Find("UIController"));
		Assert.NotNull(GameObject.Find("DragInput"));
		Directory.Delete(folder, true);
	}

	[Fact]
	public void TheGeneratorWritesAShareImagePerShipThatSharingAShipUses()
	{
		var folder = Path.Combine(Application.streamingAssetsPath, "ShipShareImages");
		foreach (var png in Directory.GetFiles(folder, "*.png")) File.Delete(png);
		using var game = new Game();
		game.Run("send ShipScreenshotGenerator GenerateShareImages", "wait 3");
		// Random ships are left out, so one image is expected per fixed ship id, compared as
		// sorted file names.
		var ships = GameController.settings.ships.SelectMany(l => l.ships).Where(s => !s.isRandom).Select(s => s.id + ".png");
		Assert.Equal(ships.OrderBy(s => s), Directory.GetFiles(folder, "*.png").Select(Path.GetFileName).OrderBy(s => s));
		game.Run("click UIController/title/shopButton", "wait 0.5", "click UIController/shop/shareButton", "wait 0.5", "click UIController/share/shareButton", "wait 0.5");
		// Sharing must log the exact byte size of the generated comet.png, tying the shared file
		// to the one the generator wrote.
		Assert.Contains("with " + new FileInfo(Path.Combine(folder, "comet.png")).Length + " bytes", game.Log);
	}
}
