/*
 * Unlocks when a game ends with a score inside the range minPoints..maxPoints, optionally only
 * with requiredShips, where null or empty means any ship.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ScorePointsSecret : ShipSecret {
	public List<ShipData> requiredShips;
	public int minPoints;
	public int maxPoints;

	private void Start()
	{
		
	}

	public override void Register ()
	{
		GameTriggers.onGameEnd += GameTriggers_onGameEnd;
	}

	public override void Deregister ()
	{
		GameTriggers.onGameEnd -= GameTriggers_onGameEnd;
	}

    void GameTriggers_onGameEnd(ShipData activeShip, int score)
    {
        if (requiredShips != null && requiredShips.Count > 0)
        {
            if (!requiredShips.Contains(activeShip))
            {
			    return;
            }
        }

        // Both bounds are inclusive, so min 100 and max 100 require exactly 100; if maxPoints is
        // below minPoints, no score matches.
        if (score >= minPoints && score <= maxPoints)
        {
            Complete();
        }
    }
}
