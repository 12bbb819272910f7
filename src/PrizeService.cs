/*
 * Runs the coin rewards around prizes, timed gifts and video ads. ClaimPrize spends coins on a
 * random ship and steers the draw toward starter, feature or unowned ships. ClaimGift and
 * ClaimVideoReward grant coins and record claim times in PlayerProfile. The CanClaim checks and
 * TimeUntilGift compare those times against the periods in settings. Session counters decide how
 * often offers appear; the prize flag and the gift counter reset on every pause or focus change.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;
using System;

public class PrizeService : SingletonBehaviour<PrizeService>
{
	private int videoAdOfferCounter;
	private int giftOfferCounter;
	private bool hasOfferedPrizeThisSession;

	public bool CanAffordPrize()
	{
		return PlayerProfile.GetCoins() >= GameController.settings.prizeCost;
	}

	public ShipData ClaimPrize(out bool isNew)
	{
		GameController.Instance.AddCoins(-GameController.settings.prizeCost);

		List<ShipData> allShips = ShipService.Instance.GetAllShips();

		int lossCount = PlayerProfile.GetPrizeLossCount();
		
		List<ShipData> allWinnable = allShips.Where(ship => ShipService.Instance.canWin(ship)).ToList();
		List<ShipData> available = allWinnable;
		
		// Streak breaker: once the duplicate count reaches prizeStreakBreaker, only ships the
		// player cannot yet play stay in the draw.
		if (lossCount >= GameController.settings.prizeStreakBreaker)
		{
			available = available.Where(ship => !ShipService.Instance.isAvailableForPlay(ship)).ToList();
		}

		bool awardingStarterShip = false;

		// The first prize ever is drawn only from starter ships, if any survive the filters above.
		if (!PlayerProfile.HasClaimedPrize)
		{
			List<ShipData> starterShips = available.Where(ship => ship.isStarterShip).ToList();

			if (starterShips.Count > 0)
			{
				awardingStarterShip = true;
				available = starterShips;
			}
		}

		if (!awardingStarterShip)
		{
			// Each active feature steers one prize toward its ships. The feature is marked claimed
			// even if no feature ship, or fallback ship from the null feature, is left.
			if (!PlayerProfile.HasClaimedFeature(GameController.settings.activeFeature))
			{
				PlayerProfile.SetFeatureClaimed(GameController.settings.activeFeature);
				List<ShipData> featureShips = ShipService.Instance.GetUnlockableFeatureShips(GameController.settings.activeFeature);

				if (featureShips.Count == 0)
				{
					featureShips = ShipService.Instance.GetUnlockableFeatureShips(null);
				}

				if (featureShips.Count > 0)
				{
					available = featureShips;
				}
			}
		}
		// If the filters left nothing, the draw goes back to all winnable ships.
		if (available.Count == 0)
		{
			Debug.LogError("No prizes to award");
			available = allWinnable;
 		}

		// Integer Random.Range excludes the upper bound, so every index it returns is valid.
		ShipData chosenShip = available[UnityEngine.Random.Range(0, available.Count)];
		isNew = !ShipService.Instance.isAvailableForPlay(chosenShip);

		PlayerProfile.SetHasClaimedPrize();

		GameTriggers.PurchaseAstroPuff();

		// A new ship resets the duplicate streak to 0, and a duplicate adds one to it.
		if (isNew)
		{
			ShipService.Instance.Unlock(chosenShip, false);
			PlayerProfile.SetPrizeLossCount(0);
		}
		else
		{
			PlayerProfile.SetPrizeLossCount(lossCount + 1);
		}

		return chosenShip;
	}

	public bool HasWonEverything()
	{
		return ShipService.Instance.AllShipsWon();
	}

	public int ClaimGift()
	{
		// Each tier is added once per weighting point, which makes a uniform pick weighted.
		// Example: reward 10 at weight 3 and reward 50 at weight 1 give four entries, a
		// one-in-four chance of 50 and an average of 20. At least one tier needs a positive
		// weighting, because indexing an empty list throws.
		List<GameSettings.CoinRewardTier> tiers = new List<GameSettings.CoinRewardTier>();

		int totalCoinReward = 0;
		foreach (GameSettings.CoinRewardTier eachTier in GameController.settings.coinRewards)
		{
			for (int i = 0; i < eachTier.weighting; i++)
			{
				totalCoinReward += eachTier.reward;
				tiers.Add(eachTier);
			}
		}

		Debug.Log("Average coin reward: " + (float)totalCoinReward / (float)tiers.Count);

		GameSettings.CoinRewardTier rewardTier = tiers[UnityEngine.Random.Range(0, tiers.Count)];
		int reward = rewardTier.reward;

		// The very first gift ignores the draw and pays prizeCost times firstGiftMultiplier.
		if (!PlayerProfile.HasClaimedGift())
		{
			reward = (int)(GameController.settings.prizeCost * GameController.settings.firstGiftMultiplier);
		}

		PlayerProfile.SetGiftClaimTime(DateTime.Now);

		// The doubler applies after the first-gift override, so it doubles that amount too.
		if (PlayerProfile.hasCoinDoulber)
		{
			reward = PlayerProfile.ApplyCoinDoubler(reward);
		}

		GameController.Instance.AddCoins(reward);

		return reward;
	}

	public int ClaimVideoReward()
	{
		int reward = GameController.settings.coinVideoReward;

		if (PlayerProfile.hasCoinDoulber)
		{
			reward = PlayerProfile.ApplyCoinDoubler(reward);
		}

		PlayerProfile.SetVideoAdWatchTime(DateTime.Now);
		GameController.Instance.AddCoins(reward);

		return reward;
	}

	public bool CanClaimVideoReward()
	{
		if (!AdService.Instance.CanShowVideoAd()) return false;

		var watchTime = PlayerProfile.GetVideoAdWatchTime();

		if (!watchTime.HasValue) return true;

		// A watch time in the future, as after the clock is set back, counts as claimable.
		if (watchTime.Value > System.DateTime.Now) return true;

		return System.DateTime.Now > watchTime.Value.AddMinutes(GameController.settings.videoOfferWaitPeriod);
	}

	public bool CanClaimGift()
	{
		System.DateTime? claimTime = PlayerProfile.GetGiftClaimTime();
       
		if (!claimTime.HasValue) return true;

		DateTime claimDateTime = claimTime.Value.AddMinutes(GameController.settings.giftClaimPeriod);

		// The grace period opens the gift early: claimed at T with a 60-minute period and 5-minute
		// grace, it can be claimed from T plus 55 minutes.
		return System.DateTime.Now.AddMinutes(GameController.settings.rewardGracePeriod) >= claimDateTime;
	}

	public TimeSpan TimeUntilGift()
	{
		System.DateTime? claimTime = PlayerProfile.GetGiftClaimTime();

		// A gift that was never claimed has zero time left.
		if (!claimTime.HasValue) return new TimeSpan();

		DateTime claimDateTime = claimTime.Value.AddMinutes(GameController.settings.giftClaimPeriod);

		// The result goes negative once the period has passed.
		return claimDateTime - System.DateTime.Now;
	}

	public int CoinsToPrize()
	{
		// Negative when the player already holds more coins than the cost.
		return GameController.settings.prizeCost - PlayerProfile.GetCoins();
	}

	public bool ShouldOfferGift()
	{
		// Counts down once per call and offers when the count falls below 1, then reloads from
		// giftOfferRate. Starting from 0, the first call offers; with a rate of 3, every third
		// call after that offers.
		giftOfferCounter--;
		if (giftOfferCounter < 1)
		{
			giftOfferCounter = GameController.settings.giftOfferRate;
			return true;
		}

		return false;
	}

	public bool ShouldOfferVideoReward()
	{
		// Same countdown, driven by videoOfferRate; this counter is not reset on pause.
		videoAdOfferCounter--;
		if (videoAdOfferCounter < 1)
		{
			videoAdOfferCounter = GameController.settings.videoOfferRate;
			return true;
		}

		return false;
	}

	public bool HasOfferedPrizeThisSession()
	{
		return hasOfferedPrizeThisSession;
	}

	public void MarkPrizeAsOfferedThisSession()
	{
		hasOfferedPrizeThisSession = true;
	}

	void OnApplicationPause(bool isPaused)
	{
		// Runs on both pause and resume, so coming back to the app allows another prize offer and
		// makes the next gift check offer.
		Debug.Log("Resetting the gift offer flag");
		hasOfferedPrizeThisSession = false;
		giftOfferCounter = 0;
	}

	void OnApplicationFocus(bool isFocused)
	{
		OnApplicationPause(!isFocused);
	}

	void Start()
	{

	}
}
