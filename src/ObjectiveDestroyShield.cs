/*
 * Adds one progress unit whenever an enemy's shield is destroyed and that enemy started with at
 * least shieldStrength shield hit points.
 */
using System;
using UnityEngine;

#region Config
[Serializable]
public class ObjectiveDisableShieldConfig : ObjectiveConfig
{
	public int shieldStrength;
	
	public override Objective ToObjective()
	{
		return new ObjectiveDisableShield(this);
	}
}
#endregion

public class ObjectiveDisableShield : Objective
{
	private ObjectiveDisableShieldConfig config;

	#region Setup
	public ObjectiveDisableShield(ObjectiveDisableShieldConfig config)
	{
		this.config = config;
	}
	#endregion

	void enemy_onShieldDestroyed(Enemy enemy)
	{
		if(enemy.startShieldHp >= config.shieldStrength)
		{
			Complete();
		}
	}

	protected override void BindEvents ()
	{
		Enemy.onShieldDestroyed += enemy_onShieldDestroyed;
	}

	protected override void UnbindEvents ()
	{
		Enemy.onShieldDestroyed -= enemy_onShieldDestroyed;
	}
}
