/*
 * Adds one progress for each AstroPuff purchase event, completing through SetProgress when target
 * is reached.
 */
using UnityEngine;

public class BuyAstropuffAchievement : GameAchievement {

	private void Start()
	{
		
	}

	public override void Register()
	{
		GameTriggers.onPurchaseAstroPuff += GameTriggers_onPurchaseAstroPuff;
	}

	public override void Deregister()
	{
		GameTriggers.onPurchaseAstroPuff -= GameTriggers_onPurchaseAstroPuff;
	}

	void GameTriggers_onPurchaseAstroPuff ()
	{
		IncrementProgress();
	}
}
