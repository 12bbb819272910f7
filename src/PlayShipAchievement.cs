/*
 * Adds one progress each time a game starts with a ship contained in ships.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayShipAchievement : GameAchievement {
	public List<ShipData> ships;

	private void Start()
	{
		
	}

	public override void Register()
	{
		GameTriggers.onGameStart += GameTriggers_onGameStart;
	}

	public override void Deregister()
	{
		GameTriggers.onGameStart -= GameTriggers_onGameStart;
	}

	void GameTriggers_onGameStart (ShipData ship)
	{
		if(ships.Contains(ship))
		{
			IncrementProgress();
		}
	}
}
