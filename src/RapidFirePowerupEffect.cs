/*
 * Applying rapid fire plays the powerup sound, shows the powerup in the UI and then turns on the
 * player's rapid fire.
 */
using UnityEngine;

[System.Serializable]
public class RapidFirePowerupEffect : PowerupEffect
{
    public override PowerupType type
    {
        get
        {
            return PowerupType.RapidFire;
        }
    }

    public override void Apply(PlayerController player)
    {
        AudioController.Instance.Powerup();
        UIController.Instance.ShowPowerup(this);
        player.EnableRapidFire();
    }
}
