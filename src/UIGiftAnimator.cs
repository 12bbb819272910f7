/*
 * Gift opening effect: Animate runs the exploder, and when it finishes hides the gift box, asks
 * the caller's function for the reward, shows the amount with a coin burst, and shows the doubler
 * label only if the coin doubler is owned.
 */
using UnityEngine;
using System;

public class UIGiftAnimator : MonoBehaviour {

	/// <summary>
	/// Busy while the exploder is animating; UIGift uses this to block repeat taps.
	/// </summary>
	public bool isAnimating {
		get {
			return exploder.isAnimating;
		}
	}

	public ShrinkExploder exploder;

	public Transform coinSpawn;

	public Transform gift;

	public UILabel prizeAmount;

	public Coinsplosion coinsplosion;

	public UILabel doublerEnabled;

	public void Reset()
	{
		exploder.Reset();
		prizeAmount.gameObject.SetActive(false);
		doublerEnabled.gameObject.SetActive(false);
		gift.gameObject.SetActive(true);
	}

	public void Animate(Func<int> callback)
	{
		exploder.Animate(delegate
		{
			gift.gameObject.SetActive(false);

			int reward = callback();

			prizeAmount.text = string.Format("{0}", reward);
			prizeAmount.gameObject.SetActive(true);

			coinsplosion.Explode(coinSpawn.position, reward);

			if (PlayerProfile.hasCoinDoulber)
			{
				this.doublerEnabled.gameObject.SetActive(true);
			}
			else
			{
				this.doublerEnabled.gameObject.SetActive(false);
			}
		});
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
