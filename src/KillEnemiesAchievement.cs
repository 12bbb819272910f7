/*
 * Counts enemy kills that pass both optional filters, enemy type and death method, where null or
 * empty means any. Without inSingleGame, each kill adds persistent progress. With it, kills are
 * tallied per game and the achievement completes at game end if the tally reached target.
 */
using UnityEngine;

public class KillEnemiesAchievement : GameAchievement {
	public EnemyType[] enemyTypes;
	public EnemyDeathMethod[] deathTypes;
	public bool inSingleGame;

	/// <summary>
	/// Held only in memory for the current game.
	/// </summary>
	private int killCount;

	private void Start()
	{
		
	}

	public override void Register()
	{
		GameTriggers.onEnemyKill += GameTriggers_onEnemyKill;
		GameTriggers.onGameEnd += GameTriggers_onGameEnd;
	}

	void GameTriggers_onGameEnd(ShipData ship, int score)
	{
		if(inSingleGame)
		{
			if(killCount >= target)
				Complete();
			// The tally resets at every game end, whether or not it completed.
			killCount = 0;
		}
	}

	public override void Deregister()
	{
		GameTriggers.onEnemyKill -= GameTriggers_onEnemyKill;
		GameTriggers.onGameEnd -= GameTriggers_onGameEnd;
	}

	void GameTriggers_onEnemyKill (Enemy enemy, EnemyDeathMethod method)
	{
		if(enemyTypes != null && enemyTypes.Length > 0)
		{
			bool validEnemyType = false;
			for(int i = 0; i < enemyTypes.Length; i++)
			{
				if(enemyTypes[i] == enemy.enemyType)
				{
					validEnemyType = true;
					break;
				}
			}
			if(!validEnemyType)
				return;
		}

		if(deathTypes != null && deathTypes.Length > 0)
		{
			bool validDeathType = false;
			for(int i = 0; i < deathTypes.Length; i++)
			{
				if(deathTypes[i] == method)
				{
					validDeathType = true;
					break;
				}
			}
			if(!validDeathType)
				return;
		}

		// Example with target 10: 12 kills in one game completes, but 6 and then 6 across two
		// games does not.
		if(inSingleGame)
		{
			killCount++;
		}
		else
		{
			IncrementProgress();
		}
	}
}
