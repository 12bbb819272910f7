/*
 * Static facade that turns game, shop, gift, prize, ad, share, mission, console and achievement
 * moments into GameAnalytics events, keeping no state of its own. Each method fires one or more
 * events. Design events use colon-separated ids, often ending in a ship, mission or secret id.
 * Progression events track a classic run per ship or a prize round. Resource events record coins
 * earned as a source or spent as a sink, and a business event records completed real-money
 * purchases. A progression start is only closed when callers make the matching complete or fail
 * call with the same hierarchy.
 */
using System;
using System.Globalization;
using UnityEngine;
using GameAnalyticsSDK;

public static class AnalyticsService
{
    /// <summary>
    /// Progression hierarchy names: runs are logged under GameMode with the ship id as the second
    /// level, and prize rounds under PrizeMode, which PrizeClaim also uses as the item id of its
    /// coin sink.
    /// </summary>
    const string GameMode = "classic";
    const string PrizeMode = "prize";

    /// <summary>
    /// Opens a classic progression for the ship, which EndGame later completes with the same
    /// GameMode and ship id. The ship id is also appended to a design event, so an id such as
    /// "alpha" produces "Ship:Play:alpha".
    /// </summary>
    public static void StartGame(string shipId)
    {
        GameAnalytics.NewDesignEvent("Game:Start");
        GameAnalytics.NewDesignEvent("Ship:Play:" + shipId);
        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusStart, GameMode, shipId);
    }

    /// <summary>
    /// Completes the classic progression with the run's score attached. Coins are logged as an
    /// earned resource only when positive, so a run ending with 0 coins sends just the two run
    /// events.
    /// </summary>
    public static void EndGame(string shipId, int score, int coins)
    {
        GameAnalytics.NewDesignEvent("Game:End");
        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, GameMode, shipId, score);
        if (coins > 0)
        {
            GameAnalytics.NewResourceEvent(GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "coins", coins, "reward", "play");
        }
    }

    /// <summary>
    /// The difficulty level travels as the design event's numeric value rather than as part of the
    /// event id.
    /// </summary>
    public static void IncreaseDifficulty(int difficulty)
    {
        GameAnalytics.NewDesignEvent("Game:DifficultyUp", difficulty);
    }

    public static void LeaderboardView()
    {
        GameAnalytics.NewDesignEvent("Leaderboard:View");
    }

    public static void AchievementView()
    {
        GameAnalytics.NewDesignEvent("Achievement:View");
    }


    public static void WatchAdStart()
    {
        GameAnalytics.NewDesignEvent("Ad:Start");
    }

    public static void WatchAdSkip()
    {
        GameAnalytics.NewDesignEvent("Ad:Skip");
    }

    /// <summary>
    /// Coin rewards follow one pattern here and in GiftClaim, WriteReviewComplete and
    /// CompleteMission: a source resource event of item type "reward" whose item id names where the
    /// coins came from. Unlike EndGame, these log even a zero amount.
    /// </summary>
    public static void WatchAdComplete(int coins)
    {
        GameAnalytics.NewDesignEvent("Ad:Complete", coins);
        GameAnalytics.NewResourceEvent(GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "coins", coins, "reward", "video");
    }

    public static void ShipSelectOpen()
    {
        GameAnalytics.NewDesignEvent("Ship:Open");
    }

    public static void CrossoverClick(string shipId)
    {
        GameAnalytics.NewDesignEvent("Crossover:Click:" + shipId);
    }

    public static void CrossoverPlay(string shipId)
    {
        GameAnalytics.NewDesignEvent("Crossover:Play:" + shipId);
    }


    public static void ShipSelectBack()
    {
        GameAnalytics.NewDesignEvent("Ship:Back");
    }

    public static void ShipSelectChange(string shipId)
    {
        GameAnalytics.NewDesignEvent("Ship:Change:" + shipId);
    }


    public static void GiftOpen()
    {
        GameAnalytics.NewDesignEvent("Gift:Open");
    }

    public static void GiftClaim(int coins)
    {
        GameAnalytics.NewDesignEvent("Gift:Claim", coins);
        GameAnalytics.NewResourceEvent(GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "coins", coins, "reward", "gift");
    }

    public static void GiftBack()
    {
        GameAnalytics.NewDesignEvent("Gift:Back");
    }
    
    /// <summary>
    /// Logs how many coins the prize screen offers as the event value; the coins are only counted
    /// as spent once PrizeClaim runs.
    /// </summary>
    public static void PrizeOpen(int numCoins)
    {
        GameAnalytics.NewDesignEvent("Prize:Open", numCoins);
    }
    
    public static void PrizeBack()
    {
        GameAnalytics.NewDesignEvent("Prize:Back");
    }
    
    /// <summary>
    /// Claiming a prize spends coins, so they are logged as a sink of item type "purchase". It also
    /// starts a prize progression with no ship level, which PrizeWin or PrizeLose then closes with
    /// the ship that was won or lost.
    /// </summary>
    public static void PrizeClaim(int coins)
    {
        GameAnalytics.NewDesignEvent("Prize:Claim", coins);
        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusStart, PrizeMode);
        GameAnalytics.NewResourceEvent(GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, "coins", coins, "purchase", PrizeMode);
    }
    
    public static void PrizeWin(string shipId)
    {
        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, PrizeMode, shipId);
        GameAnalytics.NewDesignEvent("Prize:Win:" + shipId);
    }

    public static void WriteReviewComplete(int coins)
    {
        GameAnalytics.NewDesignEvent("Review:Complete", coins);
        GameAnalytics.NewResourceEvent(GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "coins", coins, "reward", "review");
    }
    
    public static void PrizeLose(string shipId)
    {
        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusFail, PrizeMode, shipId);
        GA_Design.NewEvent("Prize:Lose:" + shipId);
    }
    
    public static void PrizePlay(string shipId)
    {
        GA_Design.NewEvent("Prize:Play:" + shipId);
    }
    
    public static void StartPurchase(string shipId)
    {
        GA_Design.NewEvent("Purchase:Start:" + shipId);
    }

    public static void ConfirmPurchase(string shipId)
    {
        GA_Design.NewEvent("Purchase:Confirm:" + shipId);
    }

    public static void FailPurchase(string shipId)
    {
        GA_Design.NewEvent("Purchase:Fail:" + shipId);
    }

    public static void CompleteSecret(string secretId)
    {
        GA_Design.NewEvent("Secret:Complete:" + secretId);
    }
    
    public static void ProgressSecret(string secretId)
    {
        GA_Design.NewEvent("Secret:Progress:" + secretId);
    }

    /// <summary>
    /// Parses the store's price string with the invariant culture and only the Float number styles.
    /// "0.99" parses, while "0,99" or a string carrying a currency symbol fails, logs a warning and
    /// sends no business event. The price is sent in cents: 0.99 times 100 gives 99. Rounding
    /// instead of truncating keeps a product that lands just below a whole number, such as
    /// 98.99999, at 99 rather than 98.
    /// </summary>
    public static void CompletePurchase(string shipId, string currency, string amount, string receipt)
    {
        GA_Design.NewEvent("Purchase:Complete:" + shipId);

        // convert amount to cents
        float amountFloat;
        if (float.TryParse(amount, NumberStyles.Float, CultureInfo.InvariantCulture, out amountFloat))
        {
            int amountInCents = Mathf.RoundToInt(amountFloat * 100);
            GameAnalytics.NewBusinessEvent(currency, amountInCents, "ship", shipId, "shop");
        }
        else
        {
            Debug.LogWarning("Could not parse product amount " + amount ?? string.Empty);
        }
    }

    public static void CancelPurchase(string shipId)
    {
        GA_Design.NewEvent("Purchase:Cancel:" + shipId);
    }

    public static void CancelShare()
    {
        GA_Design.NewEvent("Share:Cancel");
    }

    public static void ConfirmShare()
    {
        GA_Design.NewEvent("Share:Confirm");
    }

    public static void StartShareShip(string shipId)
    {
        GA_Design.NewEvent("Share:Start:Ship:" + shipId);
    }

    public static void StartShareGameOver(string shipId)
    {
        GA_Design.NewEvent("Share:Start:GameOver:" + shipId);
    }

    /// <summary>
    /// The flag is spelled out, so the id ends in either "true" or "false".
    /// </summary>
    public static void CompleteShare(bool didShare)
    {
        GA_Design.NewEvent("Share:Complete:" + (didShare ? "true" : "false"));
    }

    /// <summary>
    /// The mission reward is logged as a coin source even when coins is zero.
    /// </summary>
    public static void CompleteMission(string missionId, int coins)
    {
        GA_Design.NewEvent("Mission:Complete:" + missionId);
        GameAnalytics.NewResourceEvent(GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "coins", coins, "reward", "mission");
    }

    public static void ExpireMission(string missionId)
    {
        GA_Design.NewEvent("Mission:Expire:" + missionId);
    }

    public static void EnableMutator(string id)
    {
        GA_Design.NewEvent("Mutator:Enable:" + id);
    }

    public static void DisableMutator(string id)
    {
        GA_Design.NewEvent("Mutator:Disable:" + id);
    }

    /// <summary>
    /// Ignores null, empty and whitespace-only codes. Otherwise the trimmed code becomes the last
    /// part of the id, with the enum member's name before it, so "  abc " logs as "Console:Code:"
    /// plus that name plus ":abc".
    /// </summary>
    public static void EnterCode(CodeEntryType codeType, string code)
    {
        if (!String.IsNullOrEmpty(code) && !String.IsNullOrEmpty(code.Trim()))
        {
            GA_Design.NewEvent("Console:Code:" + codeType.ToString() + ":" + code.Trim());
        }
    }

    public static void OpenConsole(CodeEntryType codeType)
    {
        GA_Design.NewEvent("Console:Open:" + codeType.ToString());
    }

    public static void CloseConsole(CodeEntryType codeType)
    {
        GA_Design.NewEvent("Console:Close:" + codeType.ToString());
    }

    public static void CompleteGameAchievement(string id)
    {
        GA_Design.NewEvent("Achievement:Complete:" + id);
    }
}
