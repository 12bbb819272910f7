/*
 * Unlocks when the player ends a game with a prerequisite ship and then selects a trigger ship.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaySequenceSecret : ShipSecret {
	public List<ShipData> prereqShips = new List<ShipData>();
	public List<ShipData> triggerShips = new List<ShipData>();

    private bool didPlayPrereq;

    public override void Deregister()
    {
        GameTriggers.onGameEnd -= GameTriggers_onGameEnd;
        GameTriggers.onShipSelect -= GameTriggers_onShipSelect;
    }

    public override void Register()
    {
        GameTriggers.onGameEnd += GameTriggers_onGameEnd;
        GameTriggers.onShipSelect += GameTriggers_onShipSelect;
    }

    /// <summary>
    /// Selecting a trigger ship before a qualifying game does nothing. The flag lives only in
    /// memory, so the sequence must happen while this component runs.
    /// </summary>
    void GameTriggers_onShipSelect(ShipData ship)
    {
        if (triggerShips.Contains(ship))
        {
            if (didPlayPrereq)
            {
                Complete();
            }
        }
    }

    void GameTriggers_onGameEnd(ShipData ship, int score)
    {
        // Overwritten at every game end, so only the latest game counts; ending with a
        // non-prerequisite ship clears it.
        didPlayPrereq = prereqShips.Contains(ship);

        if (didPlayPrereq)
        {
            NotifyProgress();
        }
    }
	
	private void Start () {
	
	}
}
