/*
 * Shares ship images and game-over screenshots with a message through an Android sharing provider.
 * A dialog stays shown until the share callback fires. Stored counters decide when to prompt the
 * player to share or leave a review. The provider is initialised at awake and again on every pause
 * or focus change, because focus changes are routed into OnApplicationPause.
 */
using Prime31;

public class SharingService : SingletonBehaviour<SharingService> {
	private ISharingProvider provider;

	private void Start() {
	}

	protected override void SingletonAwake() {
		this.provider = new AndroidSharingProvider();
		this.provider.Init();
	}

	private void OnApplicationFocus(bool hasFocus) {
		this.OnApplicationPause(!hasFocus);
	}

	public void OnApplicationPause(bool isPaused) {
		this.provider.Init();
	}

	public void ShareShip(ShipData ship) {
		var image = ShipService.GetShareImage(ship);
		var message = string.Format(LanguageKeys.SHIP_SHARE_MESSAGE + " " + LanguageKeys.GAME_URL, ship.displayName);
		UIController.Instance.dialog.Show();
		this.provider.Share(message, image, this.onShareComplete);
	}

	public bool ShouldAttractShare() {
		var attract = false;
		var counter = PlayerProfile.GetShareAttractCounter();
		// The counter counts calls since the last prompt. With a rate of 3, the counter goes 0 to
		// 1 (false), then 1 to 2 (false), then resets to 0 (true), and the cycle repeats.
		if (counter + 1 >= GameController.settings.screenshotAnimationRate) {
			counter = 0;
			attract = true;
		} else {
			++counter;
		}
		PlayerProfile.SetShareAttractCounter(counter);

		return attract;
	}
	
	/// <summary>
	/// Once a review is recorded this returns false without touching the counter. Otherwise it
	/// follows the same countdown as ShouldAttractShare, using reviewRequestRate.
	/// </summary>
	public bool ShoudLeaveReview() {
		if (PlayerProfile.HasLeftReview()) {
			return false;
		}
		var attract = false;
		var counter = PlayerProfile.GetReviewRequestCounter();
		if (counter + 1 >= GameController.settings.reviewRequestRate) {
			counter = 0;
			attract = true;
		} else {
			++counter;
		}
		PlayerProfile.SetReviewRequestCounter(counter);
		return attract;
	}

	private void onShareComplete(bool didShare) {
		AnalyticsService.CompleteShare(didShare);
		UIController.Instance.dialog.Hide();
	}

	public void ShareGameOver(ShipData ship, int score) {
		var image = ScreenshotCamera.ScreenshotLocation;
		var message = string.Format(LanguageKeys.GAME_OVER_MESSAGE, score);
		message += " " + LanguageKeys.GAME_URL;
		UIController.Instance.dialog.Show();
		this.provider.Share(message, image, this.onShareComplete);
	}
	
	public void CompleteReviewRequest() {
		PlayerProfile.SetHasLeftReview(true);
	}

	public int ClaimReviewReward() {
		var reward = GameController.settings.coinReviewReward;
		// When the profile flag is set, the reward is passed through the profile's doubler before
		// coins are added. The returned amount is the one actually granted.
		if (PlayerProfile.hasCoinDoulber) {
			reward = PlayerProfile.ApplyCoinDoubler(reward);
		}
		GameController.Instance.AddCoins(reward);
		return reward;
	}
}
