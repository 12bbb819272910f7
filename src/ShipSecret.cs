using UnityEngine;

public abstract class ShipSecret : SecretAchievement {
	public ShipData ship;

	protected override void OnSecretComplete ()
	{
		if(SingletonBehaviour<GameController>.Instance.IsInTitleState())
		{
			SingletonBehaviour<GameController>.Instance.ReloadGameWithNewShip(SingletonBehaviour<GameController>.Instance.activeShip);
		}
	}
}
