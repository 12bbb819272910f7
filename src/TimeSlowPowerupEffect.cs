/*
 * Applying time slow plays the powerup sound, shows the powerup in the UI and passes timeScale to
 * the player's time slow; the Range attribute keeps that value between 0 and 1 in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class TimeSlowPowerupEffect : PowerupEffect
{
    [Range(0f, 1f)]
    public float timeScale = 0.2f;

    public override PowerupType type
    {
        get
        {
            return PowerupType.TimeSlow;
        }
    }

    public override void Apply(PlayerController player)
    {
        AudioController.Instance.Powerup();
        UIController.Instance.ShowPowerup(this);
        player.EnableTimeSlow(timeScale);
    }
}
