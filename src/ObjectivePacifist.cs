/*
 * Counts down config.seconds from each game start and restarts the countdown whenever any enemy is
 * destroyed. Reaching zero while playing completes the objective. The timer then stays at zero, so
 * every later frame of the same game calls Complete again until the game ends.
 */
using System;
using UnityEngine;

#region Config
[Serializable]
public class ObjectivePacifistConfig : ObjectiveConfig
{
	public float seconds;

	public override Objective ToObjective()
	{
		return new ObjectivePacifist(this);
	}
}
#endregion

public class ObjectivePacifist : Objective
{
	private ObjectivePacifistConfig config;
	private float timeRemaining;
	private bool isPlaying;

	#region Setup
	public ObjectivePacifist(ObjectivePacifistConfig config)
	{
		this.config = config;
	}
	#endregion

	void onEnemyDestroyed(Enemy enemy, EnemyDeathMethod method)
	{
		timeRemaining = config.seconds;
	}

	protected override void BindEvents ()
	{
		Enemy.onDestroyed += onEnemyDestroyed;
	}

	protected override void UnbindEvents ()
	{
		Enemy.onDestroyed -= onEnemyDestroyed;
	}

	public override void GameStart ()
	{
		timeRemaining = config.seconds;
		isPlaying = true;
	}

	public override void GameEnd ()
	{
		isPlaying = false;
	}

	public override void Update ()
	{
		if(isPlaying)
		{
			// Time.deltaTime is scaled game time, so pausing via timeScale also pauses the
			// countdown.
			timeRemaining -= Time.deltaTime;
			if(timeRemaining <= 0)
			{
				timeRemaining = 0;
				Complete();
			}
		}
	}
}
