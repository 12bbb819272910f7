/*
 * Drives the game-over screen. Show resets the action slider, picks which offer to add (gift,
 * preview ship, crossover link, review, or video reward), always appends the prize action, and
 * highlights one attractable element. The Refresh methods set each action's text and enabled state
 * from PrizeService. RefreshActions reruns them after rewards, mission payouts, closed popups, or
 * an app resume while the screen is showing. Button handlers route to the gift, prize, video,
 * share and review flows, and most of them end in RefreshActions or a game restart.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIGameOver : MonoBehaviour
{
	public UITweenToggle buttonTween;

	public Animator screenshotAnimator;

	public UIButtonAttract screenshotAttract;

	public UIMissionSummary missionSummary;

	public UISliderList actionSlider;

	public UISliderAction watchVideo;

	public UISliderAction getGift;

	public UISliderAction getPrize;

	public UISliderAction writeReview;

	public UICrossOverAction crossOverLink;

	public UIPreviewSliderAction previewShip;

	/// <summary>
	/// True between Show and Hide, so app pause and focus events refresh the actions only while
	/// this screen is up.
	/// </summary>
	private bool isShowing;

	/// <summary>
	/// The one element currently pulsing for attention; SetActiveAttract switches the old one off
	/// before switching the new one on.
	/// </summary>
	private IAttractable activeAttract;

	public Coinsplosion coinsplosion;

	private void ShowScreenshotAnimation()
	{
		screenshotAnimator.SetTrigger("Show");
	}

	private void ResetScreenshotAnimation()
	{
		screenshotAnimator.ResetTrigger("Show");
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	public void OnClick_ShareUnlock()
	{
		// The share dialog gets a delegate that performs the real share, so the ship is shared
		// only if that dialog invokes it.
		UIController.Instance.share.ShowShip(previewShip.activeShipData, delegate
		{
			SharingService.Instance.ShareShip(previewShip.activeShipData);
		});
	}

	public void OnClick_WriteReview()
	{
		StartCoroutine(doWriteReview());
	}

	/// <summary>
	/// Runs after the message box answers and waits one second. Only the REVIEW answer opens the
	/// platform's store page, waits three more seconds, marks the request complete, claims the
	/// reward, shows a coin burst and refreshes the actions. The blocking dialog is hidden for
	/// either answer.
	/// </summary>
	private IEnumerator doReviewResponse(string response)
	{
		yield return new WaitForSeconds(1f);

		if (response == LanguageKeys.REVIEW)
		{
			string url = string.Empty;

			if (Application.platform == RuntimePlatform.Android)
			{
				url = LanguageKeys.ANDROID_REVIEW_URL;
			}
			else
			{
				url = LanguageKeys.IOS_REVIEW_URL;
			}

			Application.OpenURL(url);

			yield return new WaitForSeconds(3f);

			SharingService.Instance.CompleteReviewRequest();
			int reward = SharingService.Instance.ClaimReviewReward();

			AnalyticsService.WriteReviewComplete(reward);

			coinsplosion.Explode(writeReview.transform.position, reward);
			writeReview.SetInfo(string.Format(LanguageKeys.REVIEW_COMPLETE, reward));

			RefreshActions();
		}

		UIController.Instance.dialog.Hide();
	}

	/// <summary>
	/// Shows the blocking dialog first, then after one second opens a two-choice message box whose
	/// answer goes to doReviewResponse.
	/// </summary>
	private IEnumerator doWriteReview()
	{
		UIController.Instance.dialog.Show();

		yield return new WaitForSeconds(1f);

		GameController.Instance.dialogs.ShowMessageBox(LanguageKeys.REVIEW_REQUEST_TITLE, LanguageKeys.REVIEW_REQUEST_BODY,
			new string[] 
			{
				LanguageKeys.LATER,
				LanguageKeys.REVIEW
			}, false, delegate(string response)
			{
				StartCoroutine(doReviewResponse(response));
			});
	}

	public void OnClick_PlayPreviewShip()
	{
		ShipService.Instance.SetActivePreviewShip(previewShip.activeShipData);

		GameController.Instance.RestartGame();
	}

	public void OnClick_BuyPreviewShip()
	{
		Debug.Log("Buy " + previewShip.activeShipData.displayName);

		// A ship that is already unlocked is activated at once; otherwise Buy runs, and the ship
		// is activated only if its callback reports success.
		if (ShipService.Instance.isUnlocked(previewShip.activeShipData))
		{
			ShipService.Instance.SetActiveShip(previewShip.activeShipData);
			previewShip.CompletePurchase();
		}
		else
		{
			ShipService.Instance.Buy(previewShip.activeShipData, delegate(bool ok) 
			{
				if (ok)
				{
					ShipService.Instance.SetActiveShip(previewShip.activeShipData);
					previewShip.CompletePurchase();
				}
			});
		}
	}

	public void OnClick_Play()
	{
		GameController.Instance.RestartGame();
	}

	public void OnClick_Share()
	{
		UIController.Instance.share.ShowGameOver(ShipService.Instance.GetActiveShip(), delegate 
		{
			SharingService.Instance.ShareGameOver(ShipService.Instance.GetActiveShip(), GameContext.current.score);
		});
	}

	/// <summary>
	/// Passing null just switches off the current highlight.
	/// </summary>
	void SetActiveAttract(IAttractable attract)
	{
		if (activeAttract != null)
		{
			activeAttract.Attract(false);
		}

		activeAttract = attract;

		if (activeAttract != null)
		{
			activeAttract.Attract(true);
		}
	}

	public void OnClick_Leaderboard()
	{
		GameSocialService.Instance.ShowLeaderboard();
	}

	/// <summary>
	/// Empties the slider, hides and re-enables the optional actions, and detaches their slots so
	/// Show can add a fresh set. writeReview and crossOverLink are left as they are.
	/// </summary>
	void Reset()
	{
		actionSlider.ClearAllSlots();

		watchVideo.gameObject.SetActive(false);
		getGift.gameObject.SetActive(false);
		getPrize.gameObject.SetActive(false);
		previewShip.gameObject.SetActive(false);

		previewShip.SetActionEnabled(true);
		watchVideo.SetActionEnabled(true);
		getGift.SetActionEnabled(true);
		getPrize.SetActionEnabled(true);

		watchVideo.slot = null;
		getGift.slot = null;
		getPrize.slot = null;
		previewShip.slot = null;
	}

	public void LoadActions()
	{
		RefreshGetGift();
		RefreshGetPrize();
		RefreshWatchVideo();
	}

	/// <summary>
	/// If the prize action turns from info into an action during this refresh, it takes over the
	/// highlight. For example, a video reward makes the prize affordable, so getPrize.attract
	/// starts pulsing.
	/// </summary>
	void RefreshActions()
	{
		RefreshGetGift();

		bool transitioned = getPrize.isInfo;

		RefreshGetPrize();

		if (transitioned && getPrize.isAction)
		{
			SetActiveAttract(getPrize.attract);
		}

		RefreshWatchVideo();
	}

	/// <summary>
	/// Subscribes once to every mission slot's reward event so that a mission payout refreshes the
	/// offers, then starts from the reset state.
	/// </summary>
	void Awake()
	{
		foreach (var slot in missionSummary.slots)
		{
			slot.onReward += missionSlot_OnReward;
		}

		Reset();
	}

	void missionSlot_OnReward()
	{
		RefreshActions();
	}

	/// <summary>
	/// A finished view claims the reward, shows a coin burst, and replaces the button with the
	/// reward text after the refresh. A skipped view only re-enables the button if a video reward
	/// can still be claimed.
	/// </summary>
	void OnWatchVideoComplete(bool didWatch)
	{
		if (didWatch)
		{
			int reward = PrizeService.Instance.ClaimVideoReward();
			AnalyticsService.WatchAdComplete(reward);
			coinsplosion.Explode(watchVideo.transform.position, reward);
			RefreshActions();
			watchVideo.SetInfo(string.Format(LanguageKeys.ACTION_VIDEO_REWARD, reward));
		}
		else
		{
			AnalyticsService.WatchAdSkip();
			watchVideo.SetActionEnabled(PrizeService.Instance.CanClaimVideoReward());
		}
	}

	public void OnClick_WatchVideo()
	{
		// Disabled before the ad starts, so a second tap cannot start another video.
		watchVideo.SetActionEnabled(false);

		AnalyticsService.WatchAdStart();
		// The ad placement name depends on whether the coin doubler is owned.
		AdService.Instance.ShowVideo(PlayerProfile.hasCoinDoulber ? "doubleCoins" : "coins", OnWatchVideoComplete);
	}

	void RequestForNotificationPermissions(System.Action callback)
	{
		// The stored answer is the player's choice, and the callback continues the flow whichever
		// way they answer.
		GameController.Instance.ShowConfirmDialog(LanguageKeys.NOTIFICATION_REQUEST_TITLE, LanguageKeys.NOTIFICATION_REQUEST_MESSAGE, delegate(bool confirm)
		{
			OptionsService.SetNotifications(confirm);
			callback();
		});
	}

	public void OnClick_GetGift()
	{
		UIController.Instance.gift.Show(delegate(bool didCollect)
		{
			if (didCollect)
			{
				// After a collected gift the action is disabled; if notifications were never
				// configured, the player is asked before the refresh.
				getGift.SetActionEnabled(false);

				if (!OptionsService.HasConfiguredNotifications())
				{
					RequestForNotificationPermissions(RefreshActions);
				}
				else
				{
					RefreshActions();
				}
			}
		});
	}

	public void OnClick_GetPrize()
	{
		// Stays disabled while the prize screen is open. A won ship becomes the active ship and
		// restarts the game; otherwise RefreshActions re-evaluates this button.
		getPrize.SetActionEnabled(false);

		UIController.Instance.prize.Show(delegate(ShipData newShip) 
		{
			if (newShip != null)
			{
				ShipService.Instance.SetActiveNewShip(newShip);
				ShipService.Instance.SetActiveShip(newShip);
				GameController.Instance.RestartGame();
			}
			else
			{
				RefreshActions();
			}
		});
	}

	void RefreshGetPrize()
	{
		// Three states: everything won (info), enough coins (action showing the cost), or info
		// showing the coins still needed.
		if (PrizeService.Instance.HasWonEverything())
		{
			getPrize.SetInfo(string.Format(LanguageKeys.PRIZES_ALL_WON));
		}
		else if (PrizeService.Instance.CanAffordPrize())
		{
			getPrize.SetAction(LanguageKeys.ACTION_PRIZE, GameController.settings.prizeCost.ToString(), true);
		}
		else
		{
			getPrize.SetInfo(string.Format(LanguageKeys.COINS_TO_PRIZE, PrizeService.Instance.CoinsToPrize()));
		}
	}

	void RefreshGetGift()
	{
		if (PrizeService.Instance.CanClaimGift())
		{
			getGift.SetAction(LanguageKeys.ACTION_GIFT, LanguageKeys.ACTION_GIFT_BUTTON, true);
		}
		else
		{
			var span = PrizeService.Instance.TimeUntilGift();
			// Minutes are zero-padded: 3 h 5 min fills in 3 and "05".
			getGift.SetInfo(string.Format(LanguageKeys.TIME_TO_GIFT, span.Hours, span.Minutes.ToString("00")));
		}
	}

	void RefreshWatchVideo()
	{
		// Always shown as an action; only its enabled state depends on whether a video reward can
		// be claimed.
		watchVideo.SetAction(LanguageKeys.ACTION_VIDEO, LanguageKeys.ACTION_VIDEO_BUTTON, PrizeService.Instance.CanClaimVideoReward());
	}

	public void Hide()
	{
		Debug.Log("Hiding game over");
		this.isShowing = false;

		ResetScreenshotAnimation();
		buttonTween.Hide(false);
		actionSlider.Hide();
		missionSummary.Hide();
		SetActiveAttract(null);
	}

	public void Show()
	{
		this.isShowing = true;

		buttonTween.Show(false);

		if (PlayerProfile.MissionsEnabled())
		{
			missionSummary.Show(delegate
			{
				missionSummary.AnimateProgress();
			});
		}

		// Reset runs after the mission summary starts showing but before any action is added to
		// the slider.
		Reset();

		bool hasWonEverything = PrizeService.Instance.HasWonEverything();

		// A player who has never claimed a gift gets only the gift offer here, and only when it is
		// claimable, bypassing the priority chain below.
		bool canClaimFreeGift = !PlayerProfile.HasClaimedGift();
		bool hasCompletedMission = MissionService.Instance.hasPendingReward();

		// Set prizes

		bool hasSetprize = false;
		IAttractable actionAttractable = null;

		if (canClaimFreeGift)
		{
			if (PrizeService.Instance.CanClaimGift())
			{
				actionSlider.Add(getGift);
				actionAttractable = getGift.attract;
			}
		}
		else
		{
			// Priority chain where only the first match applies. A pending preview purchase comes
			// first and is used up by clearing it.
			if (ShipService.Instance.ShouldOfferPreviewPurchase())
			{
				var shipData = ShipService.Instance.GetActivePreviewShip();
				ShipService.Instance.ClearActivePreviewShip();

				previewShip.SetShip(shipData, true);
				actionSlider.Add(previewShip);
				actionAttractable = previewShip;
				hasSetprize = true;
			}
			else if (PrizeService.Instance.CanClaimGift() && !PrizeService.Instance.HasOfferedPrizeThisSession())
			{
				PrizeService.Instance.MarkPrizeAsOfferedThisSession();
				hasSetprize = true;
				actionSlider.Add(getGift);
				actionAttractable = getGift.attract;
			}
			else if (GameController.Instance.activeShip.isCrossover == true && ShipService.Instance.ShouldOfferCrossOverLink(GameController.Instance.activeShip))
			{
				crossOverLink.SetData(GameController.Instance.activeShip);
				actionSlider.Add(crossOverLink);
				actionAttractable = crossOverLink.attract;
				hasSetprize = true;
			}
			else if (!hasCompletedMission && !hasWonEverything && ShipService.Instance.ShouldOfferPreview())
			{
				var shipData = ShipService.Instance.GetNewPreviewShip();
				if (shipData != null)
				{
					previewShip.SetShip(shipData, false);
					actionSlider.Add(previewShip);
					actionAttractable = previewShip;
					hasSetprize = true;
				}
				else
				{
					Debug.LogWarning("Could not find ship to preview");
				}
			}
			else if (!hasCompletedMission && SharingService.Instance.ShouldAttractShare())
			{
				// The share prompt adds no slider action, so hasSetprize stays false and a
				// fallback gift or video offer can still be added.
				actionAttractable = screenshotAttract;
				ShowScreenshotAnimation();
			}
			else if (SharingService.Instance.ShoudLeaveReview())
			{
				actionAttractable = writeReview.attract;
				writeReview.SetAction(LanguageKeys.REVIEW_REQUEST, LanguageKeys.REVIEW);
				actionSlider.Add(writeReview);
				hasSetprize = true;
			}

			// Fallback offers when no priority offer filled the slider; they take the highlight
			// only if nothing else already has it.
			if (!hasSetprize)
			{
				if (PrizeService.Instance.ShouldOfferGift())
				{
					actionSlider.Add(getGift);
					if (actionAttractable == null && PrizeService.Instance.CanClaimGift())
					{
						actionAttractable = getGift.attract;
					}
				}
				else if (PrizeService.Instance.ShouldOfferVideoReward())
				{
					if (actionAttractable == null)
					{
						actionAttractable = watchVideo.attract;
					}

					actionSlider.Add(watchVideo);
				}
			}
		}

		// The prize action is always added last.
		actionSlider.Add(getPrize);

		// If nothing is highlighted yet, the prize is preferred when affordable, otherwise the
		// screenshot button.
		if (actionAttractable == null)
		{
			if (PrizeService.Instance.CanAffordPrize())
			{
				actionAttractable = getPrize.attract;
			}
			else
			{
				actionAttractable = screenshotAttract;
			}
		}

		SetActiveAttract(actionAttractable);

		// Texts are loaded only after every action has been added, then the slider animates in.
		LoadActions();
		actionSlider.Show();
	}

	/// <summary>
	/// Runs on both pause and resume, and through OnApplicationFocus on focus changes, so gift
	/// timers and reward availability catch up.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		if (isShowing)
		{
			RefreshActions();
		}
	}

	void OnApplicationFocus(bool hasFocus)
	{
		// Losing focus is handled as a pause.
		OnApplicationPause(!hasFocus);
	}


}
