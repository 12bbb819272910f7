/*
 * Accumulates scaled play time from each game start while the player is alive. Once the total
 * reaches config.seconds, every further frame of that game calls Complete. A player death stops
 * the accumulation until the next GameStart resets it.
 */
using System;
using UnityEngine;

#region Config
[Serializable]
public class ObjectivePlayTimeConfig : ObjectiveConfig
{
	public float seconds;
	
	public override Objective ToObjective()
	{
		return new ObjectivePlayTime(this);
	}
}
#endregion

public class ObjectivePlayTime : Objective
{
	private ObjectivePlayTimeConfig config;
	private float playTime;
	private bool isPlaying;
	private bool playerDead;

	#region Setup
	public ObjectivePlayTime(ObjectivePlayTimeConfig config)
	{
		this.config = config;
	}
	#endregion

	protected override void BindEvents()
	{
		PlayerController.onDestroyed += HandleonDestroyed;

	}
	protected override void UnbindEvents()
	{
		PlayerController.onDestroyed -= HandleonDestroyed;

	}
	
	void HandleonDestroyed (PlayerDeathMethod method)
	{
		playerDead = true;
	}
	
	public override void GameStart ()
	{
		playTime = 0;
		isPlaying = true;
		// Reset per game, so an earlier game's time or death never carries over.
		playerDead = false;
	}
	
	public override void GameEnd ()
	{
		isPlaying = false;
	}

	public override void Update ()
	{
		if(!playerDead)
		{
			if(isPlaying)
			{
				playTime += Time.deltaTime;

				if(playTime >= config.seconds)
				{
					Complete();
				}
			}
		}
	}
}
