/*
 * Shows one mission slot. LoadData pays a finished but unpaid mission, then Refresh redraws the
 * texts, counter, bar and panels. AnimateProgress eases the counter and bar from the last drawn
 * progress to the current value, and Update advances that animation, updates the countdown, and
 * pays out a completed mission when the animation ends. A slot whose mission id differs from the
 * last drawn one is reloaded. Reward events raise a coin burst and onReward.
 */
using System;
using UnityEngine;

public class UIMissionSlot : MonoBehaviour
{
	public MissionSlot slot;

	public UILabel timeRemaining;

	public UILabel objectiveText;

	public UILabel completeObjectiveText;

	public UILabel completeRewardText;

	public UILabel completeTimeRemaining;

	public UI2DSprite backgroundSprite;

	public UILabel counter;

	public UIProgressBar progressBar;

	public UILabel rewardText;

	public UIButton rushButton;

	public GameObject contentPanel;

	public GameObject cooldownPanel;

	/// <summary>
	/// Last drawn progress and mission id; the id lets isInSync detect a replaced mission.
	/// </summary>
	private int currentProgress;

	private string currentMissionId;

	private DateTime currentEndDate;

	public Coinsplosion coinsplosion;

	public float progressAnimationTime = 1.0f;

	public Unlocksplosion unlocksplosion;

	public AnimationCurve progressAnimationCurve;

	private float startBarValue = 0;
	private int startProgressValue = 0;
	private float targetBarValue = 0;
	private int targetProgressValue = 0;

	/// <summary>
	/// Seconds left of the progress animation; zero means idle.
	/// </summary>
	private float remainingAnimationTime;

	/// <summary>
	/// Raised after a reward's coin burst; UIGameOver subscribes to refresh its offers.
	/// </summary>
	public event Action onReward;

	private void Start ()
	{
	}


	private bool hasBound = false;
	/// <summary>
	/// Handlers follow the enable state, so a disabled slot receives no mission events.
	/// </summary>
	void OnEnable()
	{
		slot.onMissionSet += onMissionSet;
		slot.onMissionUpdate += onMissionUpdate;
		slot.onMissionComplete += onMissionComplete;
		slot.onMissionReward += onMissionReward;
	}

	void OnDisable()
	{
		slot.onMissionSet 		-= onMissionSet;
		slot.onMissionUpdate 	-= onMissionUpdate;
		slot.onMissionComplete 	-= onMissionComplete;
		slot.onMissionReward 	-= onMissionReward;
	}

	void onMissionReward(int reward)
	{
		coinsplosion.Explode(coinsplosion.transform.position, reward);

		if (onReward != null)
		{
			onReward();
		}
	}

	void onMissionComplete()
	{
	}
	void onMissionUpdate()
	{
	}
	void onMissionSet()
	{
	}

	public void LoadData()
	{
		if (slot.mission == null)
		{
			Debug.Log("Cannot load data because slot does not have a mission");
			return;
		}

		// A complete but unpaid mission is paid before drawing, so the cooldown panel appears at
		// once.
		if (!slot.mission.isRewarded && slot.mission.isComplete)
		{
			slot.mission.Reward();
		}

		Refresh();
	}

	public void AnimateProgress()
	{
		int progress = slot.isEmpty ? 0 : slot.mission.progress;

		// A replaced or already rewarded mission is redrawn directly instead of animated.
		if (!isInSync || slot.mission.isRewarded)
		{
			LoadData();
		}
		else if (progress != currentProgress)
		{
			remainingAnimationTime = progressAnimationTime;
			startProgressValue = currentProgress;
			startBarValue = progressBar.value;
			targetProgressValue = progress;
			// Bar target as a fraction of the goal: 3 of 5 gives 0.6.
			targetBarValue = (float)progress / slot.mission.config.target;
		}
	}

	void Refresh()
	{
		int rewardAmount = slot.mission.GetRewardAmount();
		rewardText.text = rewardAmount.ToString();
		completeRewardText.text = rewardAmount.ToString();

		int goal = slot.mission.config.target;
		objectiveText.text = slot.mission.config.GetDescription();
		completeObjectiveText.text = objectiveText.text;

		currentMissionId = slot.mission.id;
		currentProgress = slot.mission.progress;
		currentEndDate = slot.mission.GetEndDate();

		// Cancels any running animation, since the display now matches the data.
		remainingAnimationTime = 0;

		SetProgress(currentProgress, goal, (float)currentProgress / (float)goal);

		contentPanel.gameObject.SetActive(!slot.mission.isRewarded);
		cooldownPanel.gameObject.SetActive(slot.mission.isRewarded);

		rushButton.isEnabled = AdService.Instance.CanShowVideoAd();
	}

	void SetProgress(int progress, int goal, float bar)
	{
		counter.text = string.Format("{0}/{1}", progress, goal);
		progressBar.value = bar;
	}

	string GetTimeRemainingText()
	{
		// Uses local time; an end date in the past gives a negative span that falls through to the
		// seconds case.
		TimeSpan span = currentEndDate - DateTime.Now;

		int days = (int)span.TotalDays;

		string retval;
		// The largest nonzero unit decides the format: 1 day 2 h 5 min gives "1d 02h 05m", 45 min
		// gives "45m", and under a minute shows seconds.
		if (days > 0)
		{
			retval = string.Format("{0}d {1}h {2}m", days, span.Hours.ToString("00"), span.Minutes.ToString("00"));
		}
		else if ((int)span.TotalHours > 0)
		{
			retval = string.Format("{0}h {1}m", span.Hours.ToString("00"), span.Minutes.ToString("00"));
		}
		else if ((int)span.TotalMinutes > 0)
		{
			retval = string.Format("{0}m", (int)span.TotalMinutes);
		}
		else
		{
			retval = string.Format("{0}s", (int)span.TotalSeconds);
		}


		return retval;
	}

	void Update()
	{
		if (slot.isEmpty)
		{
			return;
		}

		if (!isInSync)
		{
			Debug.Log("Slot is out of sync - refreshing");
			LoadData();
			return;
		}

		timeRemaining.text = GetTimeRemainingText();
		completeTimeRemaining.text = timeRemaining.text;

		if (remainingAnimationTime > 0)
		{
			remainingAnimationTime -= Time.deltaTime;
			if (remainingAnimationTime < 0)
				remainingAnimationTime = 0;

			// Elapsed fraction from 0 to 1, reshaped by the curve: with 1 s total and 0.25 s left
			// it is 0.75 before the curve.
			float animatedProgress = Mathf.Clamp01(1 - remainingAnimationTime / progressAnimationTime);
			animatedProgress = progressAnimationCurve.Evaluate(animatedProgress);

			SetProgress(
				(int)Mathf.Lerp(startProgressValue, targetProgressValue, animatedProgress),
				slot.mission.config.target,
				Mathf.Lerp(startBarValue, targetBarValue, animatedProgress)
			);

			// At the end the target becomes the drawn progress, and a mission that has just
			// completed is paid and redrawn.
			if (remainingAnimationTime == 0)
			{
				currentProgress = targetProgressValue;
				if (slot.mission.isComplete && !slot.mission.isRewarded)
				{
					slot.mission.Reward();
					Refresh();
				}
			}
		}
	}

	bool isInSync
	{
		get
		{
			return !slot.isEmpty && currentMissionId == slot.mission.id;
		}
	}

	void GetNewMission()
	{
		// - clear the slot
		Debug.Log("Getting a new mission - clear the slot");
		slot.ClearMission();

		// - get a new mission
		Debug.Log("Perform mission maintenance");
		MissionService.Instance.MaintainMissions();

		// - refresh the data
		Debug.Log("Refresh the data");
		Refresh();
	}

	/// <summary>
	/// The ad is optional: with no video available the mission is replaced anyway, while a skipped
	/// ad keeps the current mission.
	/// </summary>
	public void onClick_GetMission()
	{
		Debug.Log("Getting a new mission with an ad");

		// - if we have an ad show the ad, else give a new mission
		if (AdService.Instance.CanShowVideoAd())
		{
			Debug.Log("Starting ad");

			AdService.Instance.ShowVideo("mission", delegate(bool watched)
			{
				if (watched)
				{
					Debug.Log("Mission watched - geting a new mission");
					unlocksplosion.Explode();
					AudioController.Instance.Unlock();
					GetNewMission();
				}
				else
				{
					Debug.Log("Mission skipped");
				}
			});
		}
		else
		{
			Debug.LogWarning("No video to show when getting a new mission - just give it anyway");
			GetNewMission();
		}
	}
}
