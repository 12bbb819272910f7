/*
 * Unlocks once every ship in requiredShips has started a game. Each first play is stored as a
 * counter, so progress survives across sessions.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaySetSecret : ShipSecret {
    /// <summary>
    /// The format arguments are this secret's id, then the ship id.
    /// </summary>
    private const string KEY_SHIP_PLAYED = "SECRET_{0}_{1}";

	public List<ShipData> requiredShips;
	public bool mustBeOwned = true;

	public override void Register ()
	{
        GameTriggers.onGameStart += GameTriggers_onGameStart;
    }

	public override void Deregister ()
	{
        GameTriggers.onGameStart -= GameTriggers_onGameStart;
	}

    private bool hasPlayed(ShipData ship)
    {
        return CounterService.Instance.Get(string.Format(KEY_SHIP_PLAYED, id, ship.id)) == 1;
    }

    private void MarkAsPlayed(ShipData ship)
    {
        CounterService.Instance.Set(string.Format(KEY_SHIP_PLAYED, id, ship.id), 1);
    }

    void GameTriggers_onGameStart(ShipData activeShip)
    {
        bool didSubmitShip = false;
        foreach (ShipData data in requiredShips)
        {
            // Each ship is marked only once; when mustBeOwned is true, ShipService must also
            // report it available for play.
            if (!hasPlayed(data) && activeShip == data)
            {
                if (!mustBeOwned || ShipService.Instance.isAvailableForPlay(activeShip))
                {
                    MarkAsPlayed(data);
                    didSubmitShip = true;
                }
            }
        }

        // The whole set is re-read from the counters at each game start, so ships marked earlier
        // count. An empty requiredShips completes on the first game start.
        bool didCompleteSet = true;
        foreach (ShipData data in requiredShips)
        {
            if(CounterService.Instance.Get(string.Format(KEY_SHIP_PLAYED, id, data.id)) != 1)
            {
                didCompleteSet = false;
                break;
            }
        }

        if (didCompleteSet)
        {
            Complete();
        }
        else if(didSubmitShip)
        {
            NotifyProgress();
        }
	}
	
	private void Start () {
	
	}
}
