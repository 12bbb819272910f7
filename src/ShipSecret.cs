/*
 * When a ship secret completes while the game is in its title state, the game reloads with the
 * active ship.
 */
using UnityEngine;

public abstract class ShipSecret : SecretAchievement {
	public ShipData ship;

	protected override void OnSecretComplete ()
	{
		if(GameController.Instance.IsInTitleState())
		{
			GameController.Instance.ReloadGameWithNewShip(GameController.Instance.activeShip);
		}
	}
}
