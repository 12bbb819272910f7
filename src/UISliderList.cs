/*
 * Manages a fixed list of slots. Add puts an action into the first empty slot, activating it and
 * repositioning the grid. Show and Hide tween the slots. isShowing remembers the state, so a slot
 * filled while the list is showing appears at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISliderList : MonoBehaviour
{
	public UIGrid actionGrid;

	public List<UISliderSlot> slots;

	bool isShowing;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void ClearAllSlots()
	{
		foreach (var slot in slots)
		{
			slot.Clear();
		}
	}

	public void Add(UISliderAction action)
	{
        Debug.Log("Adding slider " + action.name);

		// An action already in a slot is not placed again; a warning is logged instead.
		if (action.slot != null)
		{
			Debug.LogWarning(action.name + " has already been added to a slot");

			if (isShowing && !action.isShowing)
			{
				action.slot.Show();
			}
		}
		else
		{
			// GetNextSlot returns null when every slot is full, and the action is then left out.
			var slot = GetNextSlot();
			if (slot == null)
			{
				Debug.LogWarning("No free slot for " + action.name);
				return;
			}
			slot.Set(action);

			if (isShowing)
			{
				slot.Show();
			}
		}
	}
	
	UISliderSlot GetNextSlot()
	{
		foreach (var slot in slots)
		{
			if (slot.isEmpty)
			{
				// The slot is activated and the grid repositioned before the slot is returned, so
				// the layout already includes it.
				slot.gameObject.SetActive(true);
				actionGrid.Reposition();
				return slot;
			}
		}

		return null;
	}

	public void Show()
	{
		isShowing = true;

		foreach (var slot in slots)
		{
            if (!slot.isEmpty)
            {
				slot.Show();
			}
		}
	}

	public void Hide()
	{
		isShowing = false;

		foreach (var slot in slots)
		{
			// Hide applies to every slot, filled or empty, and never immediately.
			slot.Hide(false);
		}
	}
}
