/*
 * Completes once a powerup activation passes a list of at least numActive effects; only the list's
 * count is checked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivatePowerupAchievement : GameAchievement {
	public int numActive;

	private void Start()
	{

	}

	public override void Register()
	{
		PlayerController.onActivatePowerup += PlayerController_onActivatePowerup;
	}

	public override void Deregister()
	{
		PlayerController.onActivatePowerup -= PlayerController_onActivatePowerup;
	}

	void PlayerController_onActivatePowerup (List<PowerupEffect> powerups)
	{
		// A numActive of zero or less completes on any activation.
		if(powerups.Count >= numActive)
			Complete();
	}
}
