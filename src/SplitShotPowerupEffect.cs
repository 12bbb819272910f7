/*
 * Applying split shot plays the powerup sound, shows the powerup in the UI and then turns on the
 * player's split shot.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SplitShotPowerupEffect : PowerupEffect
{
    public override PowerupType type
    {
        get
        {
            return PowerupType.SplitShot;
        }
    }

    public override void Apply(PlayerController player)
    {
        AudioController.Instance.Powerup();
        UIController.Instance.ShowPowerup(this);
        player.EnableSplitShot();
    }
}
