/*
 * Static event hub that gameplay code uses to announce deaths, game start and end, ship choices,
 * kills, powerups, missions, mutators and purchases. Each raise method checks for subscribers
 * before invoking, so raising an event with no listeners does nothing. Listeners run synchronously
 * in the raising call, and static subscriptions stay in place until they are removed.
 */
using UnityEngine;

public static class GameTriggers
{
    public static event System.Action<ShipData> onPlayerDeath;
    public static event System.Action<ShipData> onGameStart;
    public static event System.Action<ShipData, int> onGameEnd;
    public static event System.Action<ShipData> onShipSelect;
    public static event System.Action<ShipData> onShipUnlock;
    public static event System.Action<PowerupType> onCollectPowerup;
    public static event System.Action<Mission> onCompleteMission;
	public static event System.Action<GameMutator> onActivateMutator;
    public static event System.Action onPurchaseAstroPuff;
	public static event System.Action<Enemy, EnemyDeathMethod> onEnemyKill;

	/// <summary>
	/// Raised on entry to the ending state with the ship that died, before the screenshot and score
	/// reporting.
	/// </summary>
	public static void PlayerDeath(ShipData ship)
	{
		if(onPlayerDeath != null)
		{
			onPlayerDeath(ship);
		}
	}

	/// <summary>
	/// Raised at the end of the play state's entry, after spawning and mission tracking have
	/// started.
	/// </summary>
	public static void GameStart(ShipData ship)
	{
		if(onGameStart != null)
		{
			onGameStart(ship);
		}
	}

	/// <summary>
	/// Raised once the end-of-game screenshot has been saved, together with the round's final
	/// score.
	/// </summary>
	public static void GameEnd(ShipData ship, int score)
	{
		if(onGameEnd != null)
		{
			onGameEnd(ship, score);
		}
	}

    public static void ShipSelect(ShipData data)
    {
        if (onShipSelect != null)
        {
            onShipSelect(data);
        }
    }

    public static void ShipUnlock(ShipData data)
    {
        if (onShipUnlock != null)
        {
            onShipUnlock(data);
        }
    }

	public static void EnemyKill(Enemy enemy, EnemyDeathMethod death)
	{
		if(onEnemyKill != null)
		{
			onEnemyKill(enemy, death);
		}
	}

    public static void CollectPowerup(PowerupType powerup)
    {
        if (onCollectPowerup != null)
        {
            onCollectPowerup(powerup);
        }
    }

    public static void CompleteMission(Mission mission)
    {
        if (onCompleteMission != null)
        {
            onCompleteMission(mission);
        }
    }

	public static void ActivateMutator(GameMutator mutator)
	{
		if(onActivateMutator != null)
		{
			onActivateMutator(mutator);
		}
	}

    public static void PurchaseAstroPuff()
    {
        if (onPurchaseAstroPuff != null)
        {
            onPurchaseAstroPuff();
        }
    }
}
