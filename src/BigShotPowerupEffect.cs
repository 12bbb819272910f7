/*
 * Applying big shot plays the powerup sound, shows the powerup in the UI and then turns on the
 * player's big shot mode.
 */
using UnityEngine;

[System.Serializable]
public class BigShotPowerupEffect : PowerupEffect {
    public override PowerupType type { get { return PowerupType.BigShot; } }

    public override void Apply(PlayerController player) {
        AudioController.Instance.Powerup();
        UIController.Instance.ShowPowerup(this);
        player.EnableBigShot();
    }
}
