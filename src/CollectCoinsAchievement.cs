/*
 * Counts coin pickups from GameTriggers.onCollectPowerup: Coin adds one, DoubleCoin adds two, and
 * other powerup types are ignored.
 */
using UnityEngine;

public class CollectCoinsAchievement : GameAchievement {
	private void Start()
	{

	}

	public override void Register()
	{
		GameTriggers.onCollectPowerup += GameTriggers_onCollectPowerup;
	}

	void GameTriggers_onCollectPowerup (PowerupType powerup)
	{
		if(powerup == PowerupType.Coin)
		{
			IncrementProgress();
		}
		else if(powerup == PowerupType.DoubleCoin)
		{
			// SetProgress clamps to target, so any overshoot is dropped.
			IncrementProgress(2);
		}
	}

	public override void Deregister()
	{
		GameTriggers.onCollectPowerup -= GameTriggers_onCollectPowerup;
	}
}
