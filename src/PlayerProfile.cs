/*
 * Stores the player's saved progress in PlayerPrefs through static getters and setters: best
 * score, coins, ship unlocks and purchases, the active ship, achievement, secret and feature
 * flags, prompt counters, the first purchase receipt and a generated unique id. Booleans are saved
 * as 1 or 0 and dates as tick counts in strings, through the private helpers near the bottom. A
 * missing key reads back as false, zero or null. Keys containing {0} are formatted with an id, so
 * each ship, secret, feature or achievement gets its own entry.
 */
using System;
using UnityEngine;

public static class PlayerProfile
{
    /// <summary>
    /// The {0} slot takes an id; for example, an achievement id of a1 gives the key
    /// ACHIEVEMENT_COMPLETE_a1.
    /// </summary>
    static readonly string KEY_ACHIEVEMENT_COMPLETE = "ACHIEVEMENT_COMPLETE_{0}";
    static readonly string KEY_SECRET_REWARDED = "SECRET_REWARDED_{0}";
    static readonly string KEY_FIRST_IAP_RECEIPT = "FIRST_IAP_RECEIPT";
    static readonly string KEY_FIRST_IAP_TICKS = "FIRST_IAP_TICKS";
    static readonly string KEY_PRIZE_LOSS_COUNT = "PRIZE_LOSS_COUNT";
    static readonly string KEY_HAS_CLAIMED_PRIZE = "PRIZE_CLAIMED";
    static readonly string HAS_CLICKED_CROSSOVER = "CROSSOVER_CLICKED_{0}";
    static readonly string HAS_CLAIMED_FEATURE = "PRIZE_FEATURE_CLAIMED_{0}";

    static readonly string KEY_DATA_VERSION = "DATA_VERSION";

    static readonly string KEY_FIRST_RUN_TICKS = "FIRST_RUN";
    static readonly string KEY_BEST_SCORE = "BEST_SCORE";
    static readonly string KEY_COINS = "COINS";
    static readonly string KEY_COIN_DOUBLER = "COIN_DOUBLER";
    static readonly string KEY_SHIP_UNLOCKED = "SHIP_{0}";
    static readonly string KEY_SHIP_PURCHASED = "SHIP_PURCHASED_{0}";
    static readonly string KEY_ACTIVE_SHIP = "ACTIVE_SHIP";
    static readonly string KEY_HAS_LEFT_REVIEW = "HAS_LEFT_REVIEW";
    static readonly string KEY_GIFT_CLAIM_TICKS = "GIFT_CLAIM_TICKS";
    static readonly string KEY_VIDEO_WATCH_TICKS = "VIDEO_WATCH_TICKS";
    static readonly string KEY_SHIP_PREVIEW_SESSION_COUNTER = "SHIP_PREVIEW_SESSION_COUNTER";
    static readonly string KEY_SHARE_ATTRACT_COUNTER = "SHARE_ATTRACT_COUNTER";
    static readonly string KEY_REVIEW_REQUEST_COUNTER = "REVIEW_REQUEST_COUNTER";

    static readonly string KEY_UNIQUE_ID = "UNIQUE_ID";

    /// <summary>
    /// Creates and stores a new GUID on the first call only; every later call returns that same
    /// string until the keys are deleted.
    /// </summary>
    public static string GetUniqueId()
    {
        if (!PlayerPrefs.HasKey(KEY_UNIQUE_ID))
        {
            PlayerPrefs.SetString(KEY_UNIQUE_ID, Guid.NewGuid().ToString());
        }
        return PlayerPrefs.GetString(KEY_UNIQUE_ID);
    }
    
    /// <summary>
    /// Returns 0 when no score has ever been saved.
    /// </summary>
    public static int GetBestScore()
    {
        if (PlayerPrefs.HasKey(KEY_BEST_SCORE))
        {
            return PlayerPrefs.GetInt(KEY_BEST_SCORE);
        }
        return 0;
    }

    public static void SetBestScore(int value)
    {
        PlayerPrefs.SetInt(KEY_BEST_SCORE, value);
    }

    public static int GetCoins()
    {
        if (PlayerPrefs.HasKey(KEY_COINS))
        {
            return PlayerPrefs.GetInt(KEY_COINS);
        }
        return 0;
    }

    public static void SetCoins(int value)
    {
        PlayerPrefs.SetInt(KEY_COINS, value);
    }

    public static DateTime? GetGiftClaimTime()
    {
        return GetDate(KEY_GIFT_CLAIM_TICKS);
    }

    public static void SetGiftClaimTime(DateTime time)
    {
        SetDate(KEY_GIFT_CLAIM_TICKS, time);
    }

    public static void SetShipPreviewSessionCounter(int value)
    {
        PlayerPrefs.SetInt(KEY_SHIP_PREVIEW_SESSION_COUNTER, value);
    }

    /// <summary>
    /// Sets the secret's own per-id key to true; IsSecretRewaded reads the same key and stays false
    /// until this runs.
    /// </summary>
    public static void SetSecretRewarded(ShipSecret secret)
    {
        SetBool(string.Format(KEY_SECRET_REWARDED, secret.id), true);
    }

    public static bool IsSecretRewaded(ShipSecret secret)
    {
        return GetBool(string.Format(KEY_SECRET_REWARDED, secret.id));
    }

    public static int GetShipPreviewSessionCounter()
    {
        return PlayerPrefs.GetInt(KEY_SHIP_PREVIEW_SESSION_COUNTER, 0);
    }

    public static void SetShareAttractCounter(int value)
    {
        PlayerPrefs.SetInt(KEY_SHARE_ATTRACT_COUNTER, value);
    }

    public static int GetShareAttractCounter()
    {
        return PlayerPrefs.GetInt(KEY_SHARE_ATTRACT_COUNTER, 0);
    }

    public static int GetReviewRequestCounter()
    {
        return PlayerPrefs.GetInt(KEY_REVIEW_REQUEST_COUNTER, 0);
    }

    public static void SetReviewRequestCounter(int value)
    {
        PlayerPrefs.SetInt(KEY_REVIEW_REQUEST_COUNTER, value);
    }

    public static bool HasLeftReview()
    {
        return GetBool(KEY_HAS_LEFT_REVIEW);
    }

    public static void SetHasLeftReview(bool value)
    {
        SetBool(KEY_HAS_LEFT_REVIEW, value);
    }

    public static void SetVideoAdWatchTime(DateTime time)
    {
        SetDate(KEY_VIDEO_WATCH_TICKS, time);
    }

    public static DateTime? GetVideoAdWatchTime()
    {
        return GetDate(KEY_VIDEO_WATCH_TICKS);
    }

    /// <summary>
    /// Reads the per-ship flag for this ship's id; an id that was never written reads as locked.
    /// </summary>
    public static bool isUnlocked(ShipData ship)
    {
        var key = string.Format(KEY_SHIP_UNLOCKED, ship.id);
        return GetBool(key);
    }
   
    public static bool wasPurchased(ShipData ship)
    {
        var key = string.Format(KEY_SHIP_PURCHASED, ship.id);
        return GetBool(key);
    }

    /// <summary>
    /// Always sets the unlocked flag, but the purchased flag is overwritten on each call, so
    /// unlocking an already purchased ship with false clears its purchased mark. Ships with
    /// grantCoinDoubler also switch on the stored coin doubler.
    /// </summary>
    public static void Unlock(ShipData ship, bool wasPurchased)
    {
        SetBool(string.Format(KEY_SHIP_UNLOCKED, ship.id), true);
        SetBool(string.Format(KEY_SHIP_PURCHASED, ship.id), wasPurchased);
        if (ship.grantCoinDoubler)
        {
            UnlockCoinDoubler();
        }
    }

    /// <summary>
    /// Null means no ship has been chosen yet.
    /// </summary>
    public static string GetActiveShipID()
    {
        if (PlayerPrefs.HasKey(KEY_ACTIVE_SHIP))
        {
            return PlayerPrefs.GetString(KEY_ACTIVE_SHIP);
        }
        return null;
    }

    public static void SetActiveShip(ShipData ship)
    {
        PlayerPrefs.SetString(KEY_ACTIVE_SHIP, ship.id);
    }

    /// <summary>
    /// DeleteAll clears every key, including the unique id and the receipt, so a new GUID is made
    /// on the next request. The first-run time is then set to now, so the profile starts over as a
    /// fresh install.
    /// </summary>
    public static void ResetAll()
    {
        PlayerPrefs.DeleteAll();
        SetDate(KEY_FIRST_RUN_TICKS, DateTime.Now);
    }

    static bool GetBool(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return false;
        }
        // Only a stored 1 counts as true; any other stored int reads as false.
        return PlayerPrefs.GetInt(key) == 1;
    }

    static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    static void SetDate(string key, DateTime dateTime)
    {
        // Ticks are stored as a string because DateTime.Ticks is a long, while PlayerPrefs holds
        // only 32-bit ints, floats and strings.
        PlayerPrefs.SetString(key, dateTime.Ticks.ToString());
    }

    // returns null if it has no date
    static DateTime? GetDate(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return null;
        }

        string ticksString = PlayerPrefs.GetString(key);
        long ticks = 0;
        if (long.TryParse(ticksString, out ticks))
        {
            // Stored ticks carry no kind, so they are read back as Local, which matches the
            // DateTime.Now values written by ResetAll, MaintainData and SaveFirstReceipt.
            return new DateTime(ticks, System.DateTimeKind.Local);
        }
        // A stored value that does not parse as a number also reads as no date.
        return null;
    }

    public static void MaintainData()
    {
        // Records the first-run time only once; later calls leave it untouched.
        if (!PlayerPrefs.HasKey(KEY_FIRST_RUN_TICKS))
        {
            SetDate(KEY_FIRST_RUN_TICKS, DateTime.Now);
        }
    }

    public static bool MissionsEnabled()
    {
        // Missions switch on as soon as any gift claim time has been stored.
        return HasClaimedGift();
    }

    public static bool HasClaimedGift()
    {
        // Checks only that the key exists, not which date it holds.
        return PlayerPrefs.HasKey(KEY_GIFT_CLAIM_TICKS);
    }

    public static int GetPrizeLossCount()
    {
        if (!PlayerPrefs.HasKey(KEY_PRIZE_LOSS_COUNT)) 
        {
            return 0;
        }
        return PlayerPrefs.GetInt(KEY_PRIZE_LOSS_COUNT);
    }
    public static void SetPrizeLossCount(int value)
    {
        PlayerPrefs.SetInt(KEY_PRIZE_LOSS_COUNT, value);
    }

    public static bool HasMadePurchase()
    {
        return PlayerPrefs.HasKey(KEY_FIRST_IAP_RECEIPT);
    }
    public static void SaveFirstReceipt(string receipt)
    {
        // Null or empty receipts are ignored. Only the first receipt is kept, together with the
        // time it was saved, and later receipts never overwrite it.
        if (string.IsNullOrEmpty(receipt))
        {
            return;
        }
        if (!HasMadePurchase())
        {
            PlayerPrefs.SetString(KEY_FIRST_IAP_RECEIPT, receipt);
            SetDate(KEY_FIRST_IAP_TICKS, DateTime.Now);
        }
    }

    public static void UnlockCoinDoubler()
    {
        SetBool(KEY_COIN_DOUBLER, true);
    }

    /// <summary>
    /// Returns twice the amount, so 30 gives 60, without reading the stored doubler flag.
    /// </summary>
    public static int ApplyCoinDoubler(int coins)
    {
        return coins * 2;
    }

    public static bool hasCoinDoulber { 
        get {
            return GetBool(KEY_COIN_DOUBLER);
        }
    }

    public static bool HasClaimedPrize
    {
        get
        {
            return GetBool(KEY_HAS_CLAIMED_PRIZE);
        }
    }

    public static bool HasClaimedFeature(string featureId)
    {
        return GetBool(string.Format(HAS_CLAIMED_FEATURE, featureId));
    }

    public static void SetFeatureClaimed(string featureId)
    {
        SetBool(string.Format(HAS_CLAIMED_FEATURE, featureId), true);
    }

    public static void SetHasClaimedPrize()
    {
        SetBool(KEY_HAS_CLAIMED_PRIZE, true);
    }

    public static bool HasClickedCrossover(string shipId)
    {
        return GetBool(string.Format(HAS_CLICKED_CROSSOVER, shipId));
    }

    public static void SetCrossoverClicked(string shipId)
    {
        SetBool(string.Format(HAS_CLICKED_CROSSOVER, shipId), true);
    }

    public static bool HasCompletedAchievement(string id)
    {
        return GetBool(string.Format(KEY_ACHIEVEMENT_COMPLETE, id));
    }

    public static void CompleteAchievement(string id)
    {
        SetBool(string.Format(KEY_ACHIEVEMENT_COMPLETE, id), true);
    }

    /// <summary>
    /// Writes false instead of deleting the key; HasCompletedAchievement reads a missing key and a
    /// false one the same way.
    /// </summary>
    public static void ResetAchievement(string id)
    {
        SetBool(string.Format(KEY_ACHIEVEMENT_COMPLETE, id), false);
    }
}
