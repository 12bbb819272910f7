/*
 * Applying a shield plays the powerup sound, shows the powerup in the UI and then turns on the
 * player's shield.
 */
using UnityEngine;

[System.Serializable]
public class ShieldPowerupEffect : PowerupEffect {
    public override PowerupType type {
        get {
            return PowerupType.Shield;
        }
    }

    public override void Apply(PlayerController player) {
        AudioController.Instance.Powerup();
        UIController.Instance.ShowPowerup(this);
        player.EnableShield();
    }
}
