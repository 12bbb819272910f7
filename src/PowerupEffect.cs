/*
 * Base that every powerup effect extends: it reports its PowerupType and applies itself to a
 * player.
 */
using UnityEngine;

public abstract class PowerupEffect
{
    public Color collectFlashColour;
    public bool hideContainer;
    public bool isAbility;

    public abstract PowerupType type { get; }

    public abstract void Apply(PlayerController player);
}
