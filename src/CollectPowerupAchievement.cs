/*
 * Adds one progress for each collected powerup whose type appears in powerupType.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectPowerupAchievement : GameAchievement {
    public List<PowerupType> powerupType;

    void Start()
    {
        
    }

	public override void Deregister()
	{
		GameTriggers.onCollectPowerup -= GameTriggers_onCollectPowerup;
	}

	public override void Register()
	{
		GameTriggers.onCollectPowerup += GameTriggers_onCollectPowerup;
	}

	void GameTriggers_onCollectPowerup (PowerupType powerup)
	{
		// A null or empty filter accepts every powerup type; otherwise a linear scan decides. For
		// example, a filter of {Coin} counts Coin pickups and ignores DoubleCoin.
		if(powerupType != null && powerupType.Count > 0)
		{
			bool validPowerup = false;
			for(int i = 0; i < powerupType.Count; i++)
			{
				if(powerupType[i] == powerup)
				{
					validPowerup = true;
					break;
				}
			}
			if(!validPowerup)
				return;
		}

		IncrementProgress();
	}
}
