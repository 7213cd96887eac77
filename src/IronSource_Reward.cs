using UnityEngine;
using System;

/// <summary>
/// Rewarded video through ironSource. The game reads the flags and listens to the four events. The
/// events are raised without null checks, so each needs a listener before an ad plays.
/// </summary>
public class IronSource_Reward : MonoBehaviour
{
    public static IronSource_Reward Instance;
    private string DebugTag = "Rewarded ironsource ";

    private string ironSourceAppKey = "YOUR_IRONSOURCE_APP_KEY";
    String uniqueUserId = "GB1_RV_IOS_ Ir";
    public bool isLoading;
    public bool isLoaded;
    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;
    void Awake()
    {
        // The first component to wake keeps Instance, and later ones are not destroyed.
        if (null == Instance)
        {
            Instance = this;
        }
        // The field initializer value is always replaced here, so init uses the config key.
        ironSourceAppKey = Config_Android.AD_DEFAULT_IRONSOURCE_APP_ID;
    }


    public void init()
    {

        // Returns before any SDK call, so no handlers are attached and the flags never change.
        if (ironSourceAppKey == null)
        {
            Debug.Log(DebugTag + "IR_ID is null");

            return;
        }
        Debug.Log(DebugTag + "unity-script: MyAppStart Start called");
        IronSource.Agent.reportAppStarted();

        IronSourceConfig.Instance.setClientSideCallbacks(true);

        string id = IronSource.Agent.getAdvertiserId();
        Debug.Log(DebugTag + "unity-script: IronSource.Agent.getAdvertiserId : " + id);

        Debug.Log(DebugTag + "unity-script: IronSource.Agent.validateIntegration");
        IronSource.Agent.validateIntegration();

        Debug.Log(DebugTag + "unity-script: unity version" + IronSource.unityVersion());

        // SDK init
        Debug.Log(DebugTag + "init");
        // The user id is set before Agent.init and is the same fixed value for every install.
        IronSource.Agent.setUserId(uniqueUserId);
        IronSource.Agent.init(ironSourceAppKey);


        // Add Rewarded Video Events
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;

    }

    //////////RewardedVideoEvent//////////////
    void RewardedVideoAdOpenedEvent()
    {
        Debug.Log(DebugTag + "RewardedVideoAdOpenedEvent");
    }

    //Invoked when the user is about to return to the application after closing the RewardedVideo ad.
    void RewardedVideoAdClosedEvent()
    {
        Debug.Log(DebugTag + "RewardedVideoAdClosedEvent");

        OnRewardAdClosed();
    }

    void RewardedVideoAvailabilityChangedEvent(bool canShowAd)
    {
        Debug.Log(DebugTag + "RewardedVideoAvailabilityChangedEvent, value = " + canShowAd);

        // True marks an ad ready. False (the ad was shown, or is gone) clears isLoaded and leaves
        // isLoading as it was.
        if (canShowAd)
        {
            isLoading = false;

            isLoaded = true;

            OnRewardAdStatusChange();
        }
        else
        {
            isLoaded = false;
        }
    }

    //Invoked when the video ad starts playing. 
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log(DebugTag + "RewardedVideoAdStartedEvent");
    }

    //Invoked when the video ad finishes plauying. 
    void RewardedVideoAdEndedEvent()
    {
        Debug.Log(DebugTag + "RewardedVideoAdEndedEvent");
    }

    //Invoked when the user completed the video and should be rewarded. 
    //If using server-to-server callbacks you may ignore this events and wait for the callback from the  ironSource server.
    //
    //@param placement - placement object which contains the reward data
    //
    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        // The close follows from the closed handler, so the game grants the reward first.
        Debug.Log(DebugTag + "RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());

        OnRewardedAd();
    }

    //Invoked when the Rewarded Video failed to show
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log(DebugTag + "RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
        // Failure is raised before close, so listeners see the failure first.
        OnRewardPlayFailed();
        OnRewardAdClosed();
    }

    // Invoked when end user clicked on the RewardedVideo ad
    void RewardedVideoAdClickedEvent(IronSourcePlacement ssp)
    {
        Debug.Log(DebugTag + "RewardedVideoAdClickedEvent, name = " + ssp.getRewardName());
    }

    void Start()
    {

    }

    void OnDestroy()
    {

        // ----Remove Rewarded Video Events-------
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent -= RewardedVideoAdClickedEvent;
    }

    public void LoadAd()
    {
        Debug.Log(DebugTag + "isLoading:" + isLoading + "isLoaded:" + isLoaded + "OK" + IronSource.Agent.isRewardedVideoAvailable());
        // This makes no SDK request. Only an availability callback with true clears isLoading, so
        // once set it blocks later calls until the SDK reports an ad.
        if (IronSource.Agent.isRewardedVideoAvailable() || isLoading || isLoaded)
        {
            Debug.Log(DebugTag + "在加载？");
            return;
        }
        Debug.Log(DebugTag + " ironsource is loading");
        isLoading = true;
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + " ironsource show");
        // With no ad available, no event is raised, so the game gets neither a close nor a
        // failure.
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
        else
        {
            Debug.Log(DebugTag + " ironsource show failed");
        }
    }



    void OnApplicationPause(bool isPaused)
    {
        Debug.Log("unity-script: OnApplicationPause = " + isPaused);
        // Forwarded so the SDK follows the app's pause state.
        IronSource.Agent.onApplicationPause(isPaused);
    }
}
