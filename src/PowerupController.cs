/*
 * Decides which built enemies carry an item and what an item turns into. Every nth enemy carries a
 * powerup and every mth a coin, n and m drawn anew between the settings' drop periods after each
 * drop. A carried powerup is a weighted pick from the powerup table among the entries whose
 * requirements hold when the enemy dies.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerupController : SingletonBehaviour<PowerupController>
{
	static GameSettings.Powerups settings { get { return GameController.settings.powerups; } }

	public void Reset()
	{
		GameContext.current.nextPowerupCount = Random.Range(settings.minDropPeriod, settings.maxDropPeriod + 1);
		GameContext.current.nextInvaderCoinCount = Random.Range(settings.minCoinDropPeriod, settings.maxCoinDropPeriod + 1);
	}

	public bool RequireDrop()
	{
		if(--GameContext.current.nextPowerupCount > 0)
		{
			return false;
		}
		GameContext.current.nextPowerupCount = Random.Range(settings.minDropPeriod, settings.maxDropPeriod + 1);
		return true;
	}

	public bool RequireCoin()
	{
		if(--GameContext.current.nextInvaderCoinCount > 0)
		{
			return false;
		}
		GameContext.current.nextInvaderCoinCount = Random.Range(settings.minCoinDropPeriod, settings.maxCoinDropPeriod + 1);
		return true;
	}

	bool IsAllowed(GameSettings.PowerupTableEntry entry)
	{
		PlayerController player = PlayerController.Instance;
		return entry.difficultyRequirement <= GameContext.current.difficultyLevel
			&& entry.enemyInPlayRequirement <= GameContext.current.activeEnemies
			&& !(entry.specialCase == GameSettings.PowerupTableEntry.SpecialCase.Shield && player.hasShield)
			// a powerup caught while others run chains onto them
			&& !(entry.dontSpawnOnChain && player.powerupNormal > 0f);
	}

	public GameSettings.PowerupTableEntry PickPowerup()
	{
		List<GameSettings.PowerupTableEntry> allowed = new List<GameSettings.PowerupTableEntry>();
		int totalWeight = 0;
		foreach(GameSettings.PowerupTableEntry entry in settings.powerupTable)
		{
			if(entry.weight > 0 && IsAllowed(entry))
			{
				allowed.Add(entry);
				totalWeight += entry.weight;
			}
		}

		int roll = Random.Range(0, totalWeight);
		foreach(GameSettings.PowerupTableEntry entry in allowed)
		{
			roll -= entry.weight;
			if(roll < 0)
			{
				return entry;
			}
		}
		return null;
	}

	public void Drop(Enemy.ItemType item, Vector3 position)
	{
		PowerupType type;
		if(item == Enemy.ItemType.Coin)
		{
			type = PlayerProfile.hasCoinDoulber ? PowerupType.DoubleCoin : PowerupType.Coin;
		}
		else
		{
			GameSettings.PowerupTableEntry entry = PickPowerup();
			if(entry == null)
			{
				return;
			}
			type = entry.powerup;
		}

		Debug.Log("Dropped " + type);
		Powerup powerup = PoolManager.Instance.powerups.GetPool(type).Get();
		powerup.transform.position = position;
	}
}
