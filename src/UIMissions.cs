/*
 * Missions screen: Show gathers its child mission slots once, inactive ones included, then on
 * every opening runs mission maintenance and reloads each slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMissions : MonoBehaviour
{
	List<UIMissionSlot> slots;

	public void Show()
	{
		this.gameObject.SetActive(true);

		if (slots == null)
		{
			slots = new List<UIMissionSlot>(transform.GetComponentsInChildren<UIMissionSlot>(true));
		}

		MissionService.Instance.MaintainMissions();

		foreach (var slot in slots)
		{
			slot.LoadData();
		}
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void OnClick_Back()
	{
		Hide();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
}
