/*
 * Counts bounces on enemies whose bounce count has reached minBounce. An empty requiredEnemyType
 * list accepts any enemy type; otherwise the enemy's type must be listed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

#region Config
[Serializable]
public class ObjectiveBounceConfig : ObjectiveConfig
{
	public List<EnemyType> requiredEnemyType;
	
	public int minBounce;
	
	public override Objective ToObjective()
	{
		return new ObjectiveBounce(this);
	}
}
#endregion

public class ObjectiveBounce : Objective
{
	private ObjectiveBounceConfig config;

	#region Setup
	public ObjectiveBounce(ObjectiveBounceConfig config)
	{
		this.config = config;
	}
	#endregion

	void enemy_onBounce(Enemy enemy)
	{
		if(config.requiredEnemyType.Count > 0 && !config.requiredEnemyType.Contains(enemy.enemyType))
		{
			return;
		}

		// Each qualifying bounce adds one, so an enemy past the minimum counts again on every
		// further bounce.
		if(enemy.bounceCount >= config.minBounce)
		{
			Complete();
		}
	}

	protected override void BindEvents ()
	{
		Enemy.onBounced += enemy_onBounce;
	}

	protected override void UnbindEvents ()
	{
		Enemy.onBounced -= enemy_onBounce;
	}
}
