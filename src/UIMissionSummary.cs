/*
 * Mission summary panel that tweens in and out, storing a one-shot callback for each direction
 * that runs when onShowComplete or onHideComplete is called. It forwards data loading and progress
 * animation to its slot list after MissionService maintenance. On app resume it reloads every
 * mission slot under the game-over summary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIMissionSummary : MonoBehaviour
{
	public UITweenToggle showToggle;

	private Action hideCallback;

	private Action showCallback;

	public List<UIMissionSlot> slots = new List<UIMissionSlot>();

	public void onHideComplete()
	{
		if (this.hideCallback != null)
		{
			var callback = this.hideCallback;
			this.hideCallback = null;
			callback();
		}
	}

	public void onShowComplete()
	{
		if (this.showCallback != null)
		{
			var callback = this.showCallback;
			this.showCallback = null;
			callback();
		}
	}

	public void Show(Action callback = null)
	{
		this.gameObject.SetActive(true);
		this.showCallback = callback;
		this.showToggle.Show(false);
	}

	public void Hide(Action callback = null)
	{
		this.hideCallback = callback;
		this.showToggle.Hide(false);
	}

	public void SetStartingData()
	{
		MissionService.Instance.MaintainMissions();

		foreach (var slot in slots)
		{
			slot.LoadData();
		}
	}

	public void AnimateProgress()
	{
		foreach (var slot in slots)
		{
			slot.AnimateProgress();
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	void OnApplicationPause(bool isPaused)
	{
		if (!isPaused)
		{
			MissionService.Instance.MaintainMissions();

			// Searches the game-over summary's children, inactive ones included, rather than this
			// instance's slot list.
			foreach (var missionSlot in UIController.Instance.gameOver.missionSummary.GetComponentsInChildren<UIMissionSlot>(true))
			{
				missionSlot.LoadData();
			}
		}
	}

	void OnApplicationFocus(bool hasFocus)
	{
		OnApplicationPause(!hasFocus);
	}
}
