/*
 * Counts unlocked ships that meet its filters: only secret ships when secretOnly is set, and only
 * listed ships when requiredShips is non-empty. Progress grows with each onShipUnlock event.
 * LoadComplete also reconciles the counter against ShipService, so unlocks missed while no handler
 * was attached are caught up.
 */
using UnityEngine;

public class UnlockShipAchievement : GameAchievement {
	public ShipData[] requiredShips;
	public bool secretOnly;

	private void Start()
	{

	}

	public override void Register()
	{
		GameTriggers.onShipUnlock += GameTriggers_onShipUnlock;
	}

	public override void Deregister()
	{
		GameTriggers.onShipUnlock -= GameTriggers_onShipUnlock;
	}

	void GameTriggers_onShipUnlock (ShipData unlockedShip)
	{
		if(doesShipMeetRequirements(unlockedShip))
		{
			IncrementProgress();
		}
	}

	public override void LoadComplete ()
	{
		// Refreshing first means base.LoadComplete submits the corrected counter.
		RefreshProgress();
		base.LoadComplete();
	}

	private bool doesShipMeetRequirements(ShipData data)
	{
		if(secretOnly && !data.isSecret)
			return false;

		if(requiredShips == null || requiredShips.Length == 0)
			return true;
		
		foreach(ShipData ship in requiredShips)
		{
			// Ships are matched by id, not by reference.
			if(ship.id == data.id)
				return true;
		}

		return false;
	}

	private void RefreshProgress()
	{
		if(!isComplete)
		{
			Debug.Log("Refreshing achievement progress for " + id);
			int desiredProgress = 0;
			int localProgress = GetProgress();

			if (requiredShips != null && requiredShips.Length > 0) {
				foreach (ShipData ship in requiredShips) {
					if(ShipService.Instance.isUnlocked(ship)) {
						desiredProgress++;
					}
				}
			} else {
				// Without a list, the count comes from ShipService, filtered by secretOnly.
				desiredProgress = ShipService.Instance.GetUnlockShipCount(secretOnly);
			}

			Debug.Log("Achievement " + id + " is currently at " + localProgress + " and should be " + desiredProgress);
			// Only raises progress, never lowers it. Example: with five listed ships, three
			// unlocked and local progress 1, it increments by 2.
			if(localProgress < desiredProgress)
			{
				int value = desiredProgress - localProgress;
				Debug.Log("Achievement " + id + " is being updated with a new progress value of " + value);
				IncrementProgress(value);
			}
		} else {
			Debug.Log("No nee to refresh achievement " + id + " because it's already completed");
		}
	}
}
