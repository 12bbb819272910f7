/*
 * Counts enemy kills matching both filters: the enemy type must be in requiredEnemyType and the
 * death method in requiredDeathMethod. An empty list accepts any value for that filter, so two
 * empty lists count every kill.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

#region Config
[Serializable]
public class ObjectiveKillConfig : ObjectiveConfig
{
	public List<EnemyType> requiredEnemyType;
	public List<EnemyDeathMethod> requiredDeathMethod;

	public override Objective ToObjective()
	{
		return new ObjectiveKill(this);
	}
}
#endregion

public class ObjectiveKill : Objective
{
	private ObjectiveKillConfig config;

	#region Setup
	public ObjectiveKill(ObjectiveKillConfig config)
	{
		this.config = config;
	}
	#endregion

	void enemy_onDestroyed(Enemy enemy, EnemyDeathMethod method)
	{
		if(config.requiredEnemyType.Count > 0 && !config.requiredEnemyType.Contains(enemy.enemyType))
		{
			return;
		}

		if(config.requiredDeathMethod.Count > 0 && !config.requiredDeathMethod.Contains(method))
		{
			return;
		}

		Complete();
	}

	protected override void BindEvents ()
	{
		Enemy.onDestroyed += enemy_onDestroyed;
	}

	protected override void UnbindEvents ()
	{
		Enemy.onDestroyed -= enemy_onDestroyed;
	}
}
