/*
 * Gift popup. Show with a callback resets labels, buttons and the animator and stores the close
 * callback. Collect plays the animation, whose function claims the gift, shows the next-gift timer
 * and swaps to the continue button. Continue or Back closes the popup and reports whether a gift
 * was collected.
 */
using UnityEngine;
using System;

public class UIGift : MonoBehaviour
{
	public UITitleButton collectButton;

	public UITitleButton continueButton;

	private bool didCollect = false;

	private Action<bool> closeCallback;

	public UILabel prizeAmount;

	public UILabel timeToNextGift;

	public UIGiftAnimator giftAnimator;

	public void Show()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	public void Show(Action<bool> callback)
	{
		this.gameObject.SetActive(true);
		AnalyticsService.GiftOpen();

		closeCallback = callback;

		prizeAmount.gameObject.SetActive(false);
		this.timeToNextGift.gameObject.SetActive(false);

		didCollect = false;

		this.collectButton.gameObject.SetActive(true);
		this.continueButton.gameObject.SetActive(false);

		giftAnimator.Reset();
	}

	public void OnClick_Collect()
	{
		// Taps after collecting or during the animation are ignored, so a gift is claimed once per
		// Show.
		if (didCollect || giftAnimator.isAnimating)
			return;

		collectButton.gameObject.SetActive(false);

		giftAnimator.Animate(delegate
		{
			didCollect = true;

			var reward = PrizeService.Instance.ClaimGift();
			var span = PrizeService.Instance.TimeUntilGift();

			AnalyticsService.GiftClaim(reward);

			this.timeToNextGift.gameObject.SetActive(true);
			this.timeToNextGift.text = string.Format(LanguageKeys.TIME_TO_GIFT, span.Hours, span.Minutes.ToString("00"));

			collectButton.gameObject.SetActive(false);
			continueButton.gameObject.SetActive(true);

			return reward;
		});
	}

	public void OnClick_Continue()
	{
		AnalyticsService.GiftBack();
		Close();
	}

	public void OnClick_Back()
	{
		AnalyticsService.GiftBack();
		giftAnimator.Reset();
		Close();
	}

	void Close()
	{
		this.gameObject.SetActive(false);

		if (this.closeCallback != null)
		{
			// Cleared before invoking, so the callback runs once per Show.
			var callback = this.closeCallback;
			this.closeCallback = null;
			callback(didCollect);
		}
	}
}
