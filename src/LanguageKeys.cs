/*
 * Provides user-facing strings as static properties, each looked up again on every read through
 * LanguageController.Localise. Because nothing is cached, a language change shows on the next
 * access. The English text doubles as the lookup key, and no default value is passed, so what a
 * missing key yields depends on Localise. Strings containing {0}, {1} or {2} are format templates
 * that callers fill with string.Format.
 */
using System;

public static class LanguageKeys
{
    /// <summary>
    /// Passes defaultValue to Localise unchanged; every property here leaves it null.
    /// </summary>
    public static string Get(string key, string defaultValue = null)
    {
        return LanguageController.Localise(key, defaultValue);
    }

    /// <summary>
    /// Uses a symbolic key rather than display text, unlike the entries below.
    /// </summary>
    public static string CULTURE { get { return Get("CULTURE"); } }

    //Urls
    public static string IOS_REVIEW_URL { get { return Get("itms-apps://itunes.apple.com/app/id1018118677"); } }
    /// <summary>
    /// Unlike the iOS entry above, this address is returned as a literal and never passes through
    /// Localise.
    /// </summary>
    public static string ANDROID_REVIEW_URL { get { return "market://details?id=com.brabefen.shootyspace"; } }

    //Ships
    public static string SHIP_LOCKED { get { return Get("Locked"); } }
    public static string SHIP_SELECT { get { return Get("Select"); } }
    public static string SHIP_SECRET { get { return Get("Hidden"); } }

    public static string GAME_OVER { get { return Get("Game Over!"); } }
    /// <summary>
    /// Takes one format argument at {0}; REMINDER_BUTTON and BEST_SCORE follow the same pattern.
    /// </summary>
    public static string SOUND_BUTTON { get { return Get("Sound {0}"); } }
    public static string REMINDER_BUTTON { get { return Get("Reminders {0}"); } }
    public static string BEST_SCORE { get { return Get("Best {0}"); } }

    //Purchase
    public static string PREVIEW_OFFER { get { return Get("Try free!"); } }
    public static string PREVIEW_BUY { get { return Get("Buy now!"); } }
    public static string PREVIEW_OVER { get { return Get("Trial Over!"); } }
    public static string PREVIEW_OWNED { get { return Get("Unlocked!"); } }

    //Time Gift
    public static string TIME_TO_GIFT { get { return Get("{0}h {1}m to free gift"); } }
    /// <summary>
    /// Takes a count at {0}. TIME_TO_GIFT above expects hours at {0} and minutes at {1}, so callers
    /// must pass them in that order.
    /// </summary>
    public static string COINS_TO_PRIZE { get { return Get("{0} coins to prize"); } }

    //Local Notifications
    public static string GIFT_REMINDER_ACTION { get { return Get("Play"); } }
    public static string GIFT_REMINDER_BODY { get { return Get("Come play to claim your free gift!"); } }

    //Social
    public static string GAME_URL { get { return Get("http://bit.ly/astroattack"); } }
    /// <summary>
    /// Takes one argument at {0}, as does the share text for the end of a game below it.
    /// </summary>
    public static string SHIP_SHARE_MESSAGE { get { return Get("Check out my {0} in #AstroAttack!"); } }
    public static string GAME_OVER_MESSAGE { get { return Get("I just scored {0} in #AstroAttack!"); } }
    
    //Common
    public static string ON { get { return Get("On"); } }
    public static string OFF { get { return Get("Off"); } }
    public static string REVIEW { get { return Get("Review"); } }
    public static string YES { get { return Get("Yes"); } }
    public static string NO { get { return Get("No"); } }
    public static string LATER { get { return Get("Later"); } }
    public static string OK { get { return Get("Ok"); } }


    //Notification popup
    public static string NOTIFICATION_REQUEST_TITLE { get { return Get("Enable Reminders?"); } }
    public static string NOTIFICATION_REQUEST_MESSAGE { get { return Get("Would you like to be reminded when your free gift is available?"); } }
    

    //Action popup
    public static string ACTION_VIDEO_REWARD { get { return Get("Earned {0}c"); } }
    /// <summary>
    /// ACTION_VIDEO_REWARD above takes a single value at {0}, shown before the c suffix; the labels
    /// from here on have no placeholders.
    /// </summary>
    public static string ACTION_PRIZE { get { return Get("Get Prize!"); } }
    public static string ACTION_GIFT { get { return Get("Free Gift!"); } }
    public static string ACTION_GIFT_BUTTON { get { return Get("Get"); } }
    public static string ACTION_VIDEO { get { return Get("Earn Coins!"); } }
    public static string ACTION_VIDEO_BUTTON { get { return Get("View Ad"); } }


    //Support Email
    public static string SUPPORT_EMAIL_TITLE { get { return Get("Support"); } }
    /// <summary>
    /// Plain labels with no placeholders, so they can be shown without formatting.
    /// </summary>
    public static string SUPPORT_EMAIL_CONFIRM { get { return Get("Email support?"); } }


    //Prize wheel
    public static string PRIZE_RESULT_NOT_NEW { get { return Get("Better luck next time!"); } }
    public static string PRIZE_RESULT_NEW { get { return Get("New Ship Unlocked!"); } }
    public static string PRIZES_ALL_WON { get { return Get("More ships soon!"); } }


    //Restore
    public static string RESTORE_TITLE { get { return Get("Restore Purchases"); } }
    public static string RESTORE_BODY { get { return Get("Did you want to restore your purchases?"); } }


    //lighting
    public static string BRIGHTNESS_NORMAL { get { return Get("Normal Backgrounds"); } }
    public static string BRIGHTNESS_DARK { get { return Get("Darker Backgrounds"); } }
    public static string BRIGHTNESS_LIGHT { get { return Get("Lighter Backgrounds"); } }


    //Sensitivity
    public static string SENSITIVITY_NORMAL { get { return Get("Control Speed Normal"); } }
    public static string SENSITIVITY_HIGH { get { return Get("Control Speed Faster"); } }
    public static string SENSITIVITY_HIGHEST { get { return Get("Control Speed Fastest"); } }
    public static string SENSITIVITY_LOW { get { return Get("Control Speed Slower"); } }
    public static string SENSITIVITY_LOWEST { get { return Get("Control Speed Slowest"); } }
    


    //Purchases
    public static string PURCHASE_DIALOG_TITLE { get { return Get("Buy {0}?"); } }
    /// <summary>
    /// Needs three arguments, filling {0}, {1} and {2} in order; passing fewer makes string.Format
    /// throw a FormatException.
    /// </summary>
    public static string PURCHASE_DIALOG_BODY { get { return Get("Buy {0} for {1}{2}?"); } }


    //Purchase Popup
    public static string PURCHASE_ERROR_TITLE { get { return Get("Purchase Error"); } }
    public static string PURCHASE_ERROR_BODY { get { return Get("We could not complete your purchase. Please try again."); } }

    //Review
    public static string REVIEW_COMPLETE { get { return Get("Thanks! Have {0}c!"); } }
    /// <summary>
    /// REVIEW_COMPLETE above also takes one value, placed before the c suffix.
    /// </summary>
    public static string REVIEW_REQUEST { get { return Get("Pew pew?"); } }
    public static string REVIEW_REQUEST_TITLE { get { return Get("Enjoying Astro Attack?"); } }
    public static string REVIEW_REQUEST_BODY { get { return Get("Would you like to leave a review? We would love it if you do!"); } }

}
