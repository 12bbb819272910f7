/*
 * Scores points at game end, optionally only with the listed ships.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScorePointsAchievement : GameAchievement {
	public List<ShipData> requiredShips;
	public bool inSingleGame;

	private void Start()
	{

	}

	public override void Register()
	{
		GameTriggers.onGameEnd += GameTriggers_onGameEnd;
	}

	public override void Deregister()
	{
		GameTriggers.onGameEnd -= GameTriggers_onGameEnd;
	}

	void GameTriggers_onGameEnd (ShipData activeShip, int score)
	{
		// A null or empty ship list accepts any ship.
		if(requiredShips != null && requiredShips.Count > 0)
		{
			if(!requiredShips.Contains(activeShip))
			{
				return;
			}
		}

		// With inSingleGame, target is a threshold for one game's score. Otherwise scores
		// accumulate, so a target of 1000 is met by games of 600 and 400.
		if(inSingleGame)
		{
			if(score >= target)
				Complete();
		}
		else
		{
			IncrementProgress(score);
		}
	}
}
