/*
 * Coin pickups pay coins one at a time through a coroutine started on GameController, because this
 * effect is a plain class with no coroutine host of its own.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CoinPowerupEffect : PowerupEffect {

    public int value = 1;
    float collectDelay = .1f;

    public override PowerupType type {
        get {
            // A value of 1 reports Coin; any other value, 0 included, reports DoubleCoin.
            if (value == 1) {
                return PowerupType.Coin;
            }
            return PowerupType.DoubleCoin;
        }
    }

    public override void Apply(PlayerController player) {
        GameController.Instance.StartCoroutine(CollectCoins(value));
    }

    /// <summary>
    /// Each step adds one coin, shows the powerup and plays a sound, then waits 0.1 s of scaled
    /// time. A value of 2 pays two coins 0.1 s apart, and play ending stops the coins still due.
    /// </summary>
    IEnumerator CollectCoins(int count) {
        int i = 0;
        while (i < count) {
            if (!GameController.Instance.isPlaying) {
                yield break;
            }
            GameController.Instance.CollectCoins(1);
            UIController.Instance.ShowPowerup(this);
            AudioController.Instance.CoinCollect();
            yield return new WaitForSeconds(collectDelay);
            i++;
        }
    }
}
