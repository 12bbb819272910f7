/*
 * Wraps the two prize animations: AnimateClaim runs the exploder and hides the machine before
 * calling back, and AnimateUnlock plays the ship reveal.
 */
using UnityEngine;
using System;

public class UIPrizeAnimator : MonoBehaviour {

    public ShrinkExploder exploder;
    public ShipUnlockAnimator unlockAnimator;

    public Transform machine;

    /// <summary>
    /// Reports only the exploder's state; the unlock animation does not block a new claim.
    /// </summary>
    public bool isAnimating {
        get {
            return exploder.isAnimating;
        }
    }

    public void Reset() {
        exploder.Reset();
        unlockAnimator.Reset();
        machine.gameObject.SetActive(true);
    }

    public void AnimateClaim(Action callback) {
        exploder.Animate(() => {
            machine.gameObject.SetActive(false);
            callback();
        });
    }

    public void AnimateUnlock(bool isNew) {
        unlockAnimator.Play();

        // The explosion at the machine's position plays only for a newly won ship.
        if (isNew) {
            UIController.Instance.unlockspolsion.Explode(machine.position);
        }
    }
}
