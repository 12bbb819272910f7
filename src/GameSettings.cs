/*
 * Unity asset that keeps the game's tuning values in one place. It holds prefabs, ship bank
 * limits, powerup drop timing, the weighted powerup table with each powerup's effect, invader fire
 * settings, coin reward tiers, prompt rates, difficulty and tempo ranges, and the default ship,
 * theme, missions and sounds. The nested classes are marked Serializable so Unity stores and edits
 * them inline inside this one asset instead of as separate objects. The code here only holds
 * values: nothing in this file changes them at runtime, and readers take them straight from the
 * fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSettings : ScriptableObject
{
    [Serializable]
    public class GamePrefabs
    {
        public Enemy invader;
        public Enemy mothership;
        public EnemyBullet enemyBullet;
        public PlayerBullet playerBullet;
        public Powerup powerup;
    }

    [Serializable]
    public class ShipBankDefaults
    {
        public float maxHorizontalBankAngle = 85;
        public float maxVerticalBankAngle = 10;
        public float verticalVelocityMaxSpeed = 50f;
        public float horizontalVelocityMaxSpeed = 50f;
        public float bankHorizontalSpeed = 1.0f;
        public float bankVerticalSpeed = 1.0f;
    }
    
    [Serializable]   
    public class PowerupsEffects
    {
        [SerializeField]
        public CoinPowerupEffect coin;
        [SerializeField]
        public CoinPowerupEffect doubleCoin;
        [SerializeField]
        public RapidFirePowerupEffect rapidFire;
        [SerializeField]
        public BigShotPowerupEffect bigShot;
        [SerializeField]
        public SplitShotPowerupEffect splitShot;
        [SerializeField]
        public TimeSlowPowerupEffect timeSlow;
        [SerializeField]
        public ShieldPowerupEffect shield;
        /// <summary>
        /// Maps a powerup type to its configured effect. Coin and DoubleCoin return two separate
        /// CoinPowerupEffect instances, told apart only by their value field. Any type without a
        /// case here falls through to null, so callers get no effect for it.
        /// </summary>
        public PowerupEffect Get(PowerupType type)
        {
            switch(type)
            {
                case PowerupType.BigShot:
                    return bigShot;
                case PowerupType.Coin:
                    return coin;
                case PowerupType.DoubleCoin:
                    return doubleCoin;
                case PowerupType.RapidFire:
                    return rapidFire;
                case PowerupType.Shield:
                    return shield;
                case PowerupType.SplitShot:
                    return splitShot;
                case PowerupType.TimeSlow:
                    return timeSlow;
            }
            return null;
        }
    }
    [Serializable]
    public class PowerupTableEntry
    {
        public string name;
        public int difficultyRequirement = 0;
        public int enemyInPlayRequirement = 0;
        public SpecialCase specialCase;
        public PowerupType powerup;
        public int weight;
        public bool dontSpawnOnChain;
        /// <summary>
        /// Members start at 1, so an enum value of 0, which is the default for an unset field,
        /// equals neither None nor Shield.
        /// </summary>
        public enum SpecialCase
        {
            None = 1,
            Shield = 2,
        }
    }

    [Serializable]
    public class Powerups
    {
        public PowerupsEffects effects;
        public float powerupDuration = 5f;
        public float powerupDropSpeed = 4f;
        public int minDropPeriod;
        public int maxDropPeriod;
        public int minCoinDropPeriod;
        public int maxCoinDropPeriod;
        public PowerupTableEntry[] powerupTable;
    }
    [Serializable]
    public class EnemySettings
    {
        public float invaderBulletSpeed = 40f;
        public float invaderMaxFireChance = 0.3f;
        public float invaderFireDifficultyRate = 0.05f;
        public float invaderMinFireChance;

        public AnimationCurve invaderFireDifficultyCurve;
    }

    [Serializable]
    public class CoinRewardTier
    {
        public int reward;
        public int weighting;
    }

    public GamePrefabs gamePrefabs;
    public int prizeCost = 100;
    public int prizeStreakBreaker = 5;
    public float firstGiftMultiplier = 1.5f;
    public int coinVideoReward = 60;
    public int coinReviewReward = 200;
    public List<CoinRewardTier> coinRewards = new List<CoinRewardTier>();
    public Powerups powerups;
    public EnemySettings enemy;
    public int giftClaimPeriod = 360;
    public float leaderboardWaitTime = 4f;
    public int reviewRequestRate = 10;
    public int giftOfferRate = 2;
    public int crossoverLinkRate = 2;
    public int videoOfferRate = 1;
    public int previewSessionRate;
    public int screenshotAnimationRate;
    public float videoOfferWaitPeriod;
    public string supportEmail = "support@brabefen.com";
    public string feedbackEmail = "feedback@brabefen.com";
    public bool unlockAll;
    public int maxDifficulty = 22;
    public int bpmStart = 100;
    public int bpmMax = 200;
    public float backgroundDarkLerp = 0.5f;
    public float backgroundLightLerp = 0.5f;
    public string activeFeature;
    public AnimationCurve bmpDifficultyCurve;
    public ShipData defaultShip;
    public MissionLibrary missions;
    public ThemeData defaultTheme;
    public SoundData sounds;
    [SerializeField]
    public int wavesPerDifficulty = 4;

    [SerializeField]
    public ShipBankDefaults shipBank;
    public Color shipLockedTint;
    public List<ShipLibrary> ships = new List<ShipLibrary>();

    public int rewardGracePeriod = 5;
}
