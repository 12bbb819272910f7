using System;
using System.Collections;
using UnityEngine;

public class AdService : SingletonBehaviour<AdService> {

    public const string PLACEMENT_MISSION = "mission";
    public const string PLACEMENT_COINS = "coins";
    public const string PLACEMENT_DOUBLE_COINS = "doubleCoins";

    private Action<bool> activeCallback;
    private bool isShowingAd;
    private bool watched;
    public float enterWaitPeriod = 1f;
    public float closeWaitPeriod = 1.5f;

    public bool alwaysReward = true;
    

    public string iosAppId = "YOUR_IOS_APP_KEY";
    public string androidAppId = "YOUR_ANDROID_APP_KEY";


    public string appId
    {
        get
        {
#if UNITY_IPHONE
            return iosAppId;
#elif UNITY_ANDROID
            return androidAppId;
#else
            return "";
#endif
        }
    }

    protected override void SingletonAwake()
    {

    }

    IEnumerator doEntryPleaseWait()
    {
        UIController.Instance.dialog.Show();
        yield return new WaitForSeconds(enterWaitPeriod);

        //if still not showing add. hide it.
        if (!isShowingAd)
        {
            UIController.Instance.dialog.Hide();
        }
    }

    public bool CanShowVideoAd()
    {
        return Supersonic.Agent.isRewardedVideoAvailable();
    }

    IEnumerator doWatchVideo ()
    {
        UIController.Instance.dialog.Show();
        isShowingAd = true;

        while (isShowingAd)
        {
            yield return null;
        }

        yield return new WaitForSeconds(closeWaitPeriod);

        UIController.Instance.dialog.Hide();

        activeCallback(alwaysReward || watched);
        activeCallback = null;
    }

    public void ShowVideo(string placement, Action<bool> callback)
    {
        if (isShowingAd)
        {
            Debug.LogWarning("Cannot show ad while another is in progress");
            callback(false);
            return;
        }

        if (activeCallback != null)
        {
            Debug.LogWarning("An old ad callback was hanging around, calling false now");
            activeCallback(false);
        }

        activeCallback = callback;
        StartCoroutine(doEntryPleaseWait());

        watched = false;
        Supersonic.Agent.showRewardedVideo(placement);
    }

	// Use this for initialization
	void Start()
    {
        Supersonic.Agent.start();
        Supersonic.Agent.initRewardedVideo(appId, PlayerProfile.GetUniqueId());
        Supersonic.Agent.validateIntegration();
    }

    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            Supersonic.Agent.onPause();
        }
        else
        {
            Supersonic.Agent.onResume();
        }
    }

    #region Listeners

    private void OnEnable()
    {
        //Rewarded video events
        SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
        SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
        SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;

        //Initial video says no but changes to yes later on.
        SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;

        //Video Events
        SupersonicEvents.onVideoStartEvent += VideoStartEvent;
        SupersonicEvents.onVideoEndEvent += VideoEndEvent;
    }

    private void OnDisable()
    {
        //Rewarded video events
        SupersonicEvents.onRewardedVideoInitSuccessEvent -= RewardedVideoInitSuccessEvent;
        SupersonicEvents.onRewardedVideoInitFailEvent -= RewardedVideoInitFailEvent;
        SupersonicEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        SupersonicEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;

        //Initial video says no but changes to yes later on.
        SupersonicEvents.onVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;

        //Video Events
        SupersonicEvents.onVideoStartEvent -= VideoStartEvent;
        SupersonicEvents.onVideoEndEvent -= VideoEndEvent;
    }


    void RewardedVideoInitSuccessEvent()
    {
        Debug.Log("SUPERSONIC Reward Video Init Success");
    }

    void RewardedVideoInitFailEvent(SupersonicError error)
    {
        Debug.LogWarning("SUPERSONIC: Init rewarded video error " + error);
    }

    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("SUPERSONIC Reward Video Ad Opened");
        StartCoroutine(doWatchVideo());
    }

    void RewardedVideoAdClosedEvent()
    {
        Debug.Log("SUPERSONIC Reward Video Ad Closed");
        isShowingAd = false;
    }

    void VideoAvailabilityChangedEvent(bool available)
    {
        Debug.Log("SUPERSONIC Reward Video Availability Changed to " + available);
    }

    void VideoStartEvent()
    {
        Debug.Log("SUPERSONIC Reward Video Started");
    }
    void VideoEndEvent()
    {
        Debug.Log("SUPERSONIC Reward Video Ended");
    }

    void RewardedVideoAdRewardedEvent(SupersonicPlacement placement)
    {
        Debug.Log("SUPERSONIC Reward Video Complete for " + placement.getPlacementName());
        watched = true;
    }

    #endregion
}
