/*
 * Adds one progress unit each time a powerup activation leaves at least minPowerupCount powerups
 * active. With a minimum of 3, an activation event listing three active powerups counts once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

#region Config
[Serializable]
public class ObjectiveActivePowerupsConfig : ObjectiveConfig
{
	public int minPowerupCount;
	
	public override Objective ToObjective()
	{
		return new ObjectiveActivePowerups(this);
	}
}
#endregion

public class ObjectiveActivePowerups : Objective
{
	private ObjectiveActivePowerupsConfig config;

	#region Setup
	public ObjectiveActivePowerups(ObjectiveActivePowerupsConfig config)
	{
		this.config = config;
	}
	#endregion

	void onActivatePowerup(List<PowerupEffect> activePowerups)
	{
		if(activePowerups.Count >= config.minPowerupCount)
		{
			Complete();
		}
	}

	protected override void BindEvents ()
	{
		PlayerController.onActivatePowerup += onActivatePowerup;
	}

	protected override void UnbindEvents ()
	{
		PlayerController.onActivatePowerup -= onActivatePowerup;
	}
}
