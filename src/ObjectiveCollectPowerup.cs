/*
 * Adds one progress unit for each collected powerup whose type is in requiredPowerupType. An empty
 * list accepts every powerup type, so any collection counts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

#region Config
[Serializable]
public class ObjectiveCollectPowerupConfig : ObjectiveConfig
{
	public List<PowerupType> requiredPowerupType;
	
	public override Objective ToObjective()
	{
		return new ObjectiveCollectPowerup(this);
	}
}
#endregion

public class ObjectiveCollectPowerup : Objective
{
	private ObjectiveCollectPowerupConfig config;

	#region Setup
	public ObjectiveCollectPowerup(ObjectiveCollectPowerupConfig config)
	{
		this.config = config;
	}
	#endregion

	void onCollectPowerup(PowerupEffect powerup)
	{
		if(config.requiredPowerupType.Count == 0 
		   || (config.requiredPowerupType.Count > 0 && config.requiredPowerupType.Contains(powerup.type)))
		{
			Complete();
		}
	}

	protected override void BindEvents ()
	{
		PlayerController.onCollectPowerup += onCollectPowerup;
	}

	protected override void UnbindEvents ()
	{
		PlayerController.onCollectPowerup -= onCollectPowerup;
	}
}
