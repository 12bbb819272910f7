/*
 * Powerup pool whose effect is read from settings by its type on each access.
 */
using UnityEngine.UI;
using UnityEngine;

public class PowerupPool : ObjectPool<Powerup>
{
	public PowerupType effectType;
	public PowerupEffect effect { get { return GameController.settings.powerups.effects.Get(effectType); } }
}
