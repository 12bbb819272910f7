/*
 * Completes once per activation event when every type in the configured set appears among the
 * active powerups.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

#region Config
[Serializable]
public class ObjectiveActivePowerupSetConfig : ObjectiveConfig
{
	public PowerupType[] set;

	public override Objective ToObjective()
	{
		return new ObjectiveActivePowerupSet(this);
	}
}
#endregion

public class ObjectiveActivePowerupSet : Objective
{
	private ObjectiveActivePowerupSetConfig config;

	#region Setup
	public ObjectiveActivePowerupSet(ObjectiveActivePowerupSetConfig config)
	{
		this.config = config;
	}
	#endregion

	void onActivatePowerup(List<PowerupEffect> activePowerups)
	{
		// Fails early if there are fewer active powerups than set entries.
		if(config.set.Length <= activePowerups.Count)
		{
			// Each set entry is searched independently, so set [A, A] is satisfied by active [A,
			// B]. An empty set completes on any activation.
			for(int i = 0; i < config.set.Length; ++i)
			{
				bool isFound = false;
				for(int k = 0; k < activePowerups.Count; ++k)
				{
					if(activePowerups[k].type == config.set[i])
					{
						isFound = true;
						break;
					}
				}

				if(!isFound) return;
			}
		}
		else
		{
			return;
		}

		Complete();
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
