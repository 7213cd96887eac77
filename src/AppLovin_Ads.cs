/*
 * Drives AppLovin interstitial and rewarded ads for up to three zones each, with the zone ids read
 * from the server config in Init. The Load and Show methods map a zone id to its Loading and
 * Loaded flags and call the SDK. onAppLovinEventReceived turns the SDK's event strings back into
 * flag changes and the public events. A rewarded outcome depends on isPlaySuccess, which the
 * approval event sets and the hidden event reads, so the two events share that state across one
 * play.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class AppLovin_Ads : MonoSingleton<AppLovin_Ads> {
    
    private string DebugTag = "Applovin ";
    public event Action OnRewardedAd;    
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;
    public void Init() {
            
        AppLovin.InitializeSdk();
        // interAd is assigned only here, and the HIDDENINTER branch depends on it, so Init has to
        // run before any interstitial closes.
        interAd = InterAd_Ctrl.Instance;
        // The zone ids are the applovin1-3 entries of the server's reward and interstitial lists.
        foreach (var ad in ServerConfig.GetRewardvideoAdConfig())
        {
            // A key listed more than once keeps its last value, keys other than these three are
            // ignored, and a zone with no entry keeps its initial value.
            if (ad.Key == "applovin1") zoneIdReward1 = ad.Value;
            if (ad.Key == "applovin2") zoneIdReward2 = ad.Value;
            if (ad.Key == "applovin3") zoneIdReward3 = ad.Value;
        }
        foreach (var ad in ServerConfig.GetInterAdConfig())
        {
            if (ad.Key == "applovin1") zoneIdInter1 = ad.Value;
            if (ad.Key == "applovin2") zoneIdInter2 = ad.Value;
            if (ad.Key == "applovin3") zoneIdInter3 = ad.Value;
        }
        UnityEngine.Debug.Log("ApplovinInit初始化");
        // Registers this GameObject by name as the SDK's listener; the event strings are handled
        // in onAppLovinEventReceived.
        AppLovin.SetUnityAdListener(gameObject.name);

    }

    /// <summary>
    /// Spans the two events of one rewarded play: it is set when the reward is approved and read
    /// when the ad is hidden.
    /// </summary>
    bool isPlaySuccess;
    private InterAd_Ctrl interAd;

    /// <summary>
    /// The Load and Show methods compare incoming ids against these fields to pick the matching
    /// flag pair.
    /// </summary>
    private string zoneIdInter1 = string.Empty;
    private string zoneIdInter2 = string.Empty;
    private string zoneIdInter3 = string.Empty;        
    private string zoneIdReward1 = string.Empty;
    private string zoneIdReward2 = string.Empty;
    private string zoneIdReward3 = string.Empty;
    /// <summary>
    /// Per zone, Loading means a request is in flight and Loaded means the SDK reported the ad
    /// ready and it has not been shown since; the Load methods send no request while either flag is
    /// true.
    /// </summary>
    public bool IsRewardLoading1 =false;
    public bool IsRewardLoaded1 =false;
    public bool IsInterLoading1 =false;
    public bool IsInterLoaded1 =false;
    public bool IsRewardLoading2 =false;
    public bool IsRewardLoaded2 =false;
    public bool IsInterLoading2 =false;
    public bool IsInterLoaded2 =false;
    public bool IsRewardLoading3 =false;
    public bool IsRewardLoaded3 =false;
    public bool IsInterLoading3 =false;
    public bool IsInterLoaded3 =false;
    

    /// <summary>
    /// Each marker is tested with its own if rather than else-if, so a string containing several
    /// markers would run several branches.
    /// </summary>
    void onAppLovinEventReceived(string ev) {
        if (ev.Contains("REWARDAPPROVEDINFO")) {
            Debug.Log(DebugTag + "reward play success");
            isPlaySuccess = true;
        }
        // The event names no zone, so every zone found ready is marked loaded, as for interstitials.
        if (ev.Contains("LOADEDREWARDED")) {
            if(AppLovin.IsIncentInterstitialReady(zoneIdReward1))
            {
                Debug.Log(DebugTag +"reward1 load reward success");
                IsRewardLoaded1 = true;
                IsRewardLoading1 = false;
            }
            if(AppLovin.IsIncentInterstitialReady(zoneIdReward2))
            {
                Debug.Log(DebugTag +"reward2 load reward success");
                IsRewardLoaded2 = true;
                IsRewardLoading2 = false;
            }
            if(AppLovin.IsIncentInterstitialReady(zoneIdReward3))
            {
                Debug.Log(DebugTag +"reward3 load reward success");
                IsRewardLoaded3 = true;
                IsRewardLoading3 = false;
            }
            // Raised once per load event, after all three zones have been checked.
            OnRewardAdStatusChange();
            
        }
        // Only the Loading flag of each zone that is not ready is cleared, so its next
        // LoadRewardAd can request again; a zone that is ready is left as it is.
        if (ev.Contains("LOADREWARDEDFAILED")) {
            if(!AppLovin.IsIncentInterstitialReady(zoneIdReward1))
            {
                Debug.Log(DebugTag + "reward1 load reward failed");
                IsRewardLoading1 = false;
            }
            if(!AppLovin.IsIncentInterstitialReady(zoneIdReward2))
            {
                Debug.Log(DebugTag + "reward2 load reward failed");
                IsRewardLoading2 = false;
            }
            if(!AppLovin.IsIncentInterstitialReady(zoneIdReward3))
            {
                Debug.Log(DebugTag + "reward3 load reward failed");
                IsRewardLoading3 = false;
            }

        }
        // Subscribers get OnRewardedAd or OnRewardPlayFailed before OnRewardAdClosed. If the
        // approval has not arrived before this event, the play counts as failed.
        if (ev.Contains("HIDDENREWARDED")) {
            if(isPlaySuccess)
            {
                // Cleared so the next rewarded play does not inherit this approval.
                isPlaySuccess = false;
                OnRewardedAd();
            }
            else
            {
                OnRewardPlayFailed();
                Debug.Log("中途关闭");
            }
            Debug.Log(DebugTag + "reward close");
            OnRewardAdClosed();
        }
        // As in the rewarded branch, every ready zone is marked.
        if (ev.Contains("LOADEDINTER"))
        {
             
            if(AppLovin.HasPreloadedInterstitial(zoneIdInter1))
            {
                IsInterLoading1 = false;
                IsInterLoaded1 = true;
                Debug.Log(DebugTag + "inter1 load inter success");
            }
            if(AppLovin.HasPreloadedInterstitial(zoneIdInter2))
            {
                IsInterLoading2 = false;
                IsInterLoaded2 = true;
                Debug.Log(DebugTag + "inter2 load inter success");
            }
            if(AppLovin.HasPreloadedInterstitial(zoneIdInter3))
            {
                IsInterLoading3 = false;
                IsInterLoaded3 = true;
                Debug.Log(DebugTag + "inter3 load inter success");
            }
        }
        // As with rewards, only the Loading flag of each zone without a preloaded ad is cleared.
        if (ev.Contains("LOADINTERFAILED"))
        {
            Debug.Log(DebugTag + "load inter failed");
            if(!AppLovin.HasPreloadedInterstitial(zoneIdInter1))
            {
                IsInterLoading1 = false;
                Debug.Log(DebugTag + "inter1 load inter failed");
            }
            if(!AppLovin.HasPreloadedInterstitial(zoneIdInter2))
            {
                IsInterLoading2 = false;
                Debug.Log(DebugTag + "inter2 load inter failed");
            }
            if(!AppLovin.HasPreloadedInterstitial(zoneIdInter3))
            {
                IsInterLoading3 = false;
                Debug.Log(DebugTag + "inter3 load inter failed");
            }
        }
        // IsInterLoaded is not changed here, because ShowInterAd cleared it before the ad was
        // shown.
        if (ev.Contains("HIDDENINTER")) {
            interAd.LoadInterAd();
            Debug.Log(DebugTag + "inter close");
            

        }

    }
    
    #region 插屏广告

    /// <summary>
    /// Example: while zoneIdInter2 is loading, a call with that id returns before the SDK is asked.
    /// Because the branches are else-if, two config entries that share an id use only the first
    /// zone's flags. An id that matches no zone passes the guard and is preloaded with no flag set.
    /// </summary>
    public void LoadInterAd(string interZoneId)
    {
        if(interZoneId == zoneIdInter1)
        {
            
            if (IsInterLoading1 || IsInterLoaded1)
            {
                return;
            }
        }
        else if(interZoneId == zoneIdInter2)
        {
            
            if (IsInterLoading2 || IsInterLoaded2)
            {
                return;
            }
        }
        else if(interZoneId == zoneIdInter3)
        {
            
            if (IsInterLoading3 || IsInterLoaded3)
            {
                return;
            }
        }

        AppLovin.PreloadInterstitial(interZoneId);
        if(interZoneId == zoneIdInter1)
        {
            IsInterLoading1 = true;
            Debug.Log(DebugTag + "inter1 load ad");
        }
        else if(interZoneId == zoneIdInter2)
        {
            IsInterLoading2 = true;
            Debug.Log(DebugTag + "inter2 load ad");
        }
        else if(interZoneId == zoneIdInter3)
        {
            IsInterLoading3 = true;
            Debug.Log(DebugTag + "inter3 load ad");
        }
    }

    /// <summary>
    /// Loaded is cleared before the show, so a later LoadInterAd for this zone is no longer
    /// blocked; the zone's readiness is not checked here.
    /// </summary>
    public void ShowInterAd(string interZoneId)
    {
        if(interZoneId == zoneIdInter1)
        {
            IsInterLoaded1 = false;
            Debug.Log(DebugTag + "Inter1 show");
        }
        else if(interZoneId == zoneIdInter2)
        {
            IsInterLoaded2 = false;
            Debug.Log(DebugTag + "Inter2 show");
        }
        else if(interZoneId == zoneIdInter3)
        {
            IsInterLoaded3 = false;
            Debug.Log(DebugTag + "Inter3 show");
        }
        AppLovin.ShowInterstitialForZoneId(interZoneId);
    }
    #endregion 插屏广告

    #region 激励广告
    /// <summary>
    /// Uses the same guard and flagging as LoadInterAd; the result arrives through LOADEDREWARDED
    /// or LOADREWARDEDFAILED.
    /// </summary>
    public void LoadRewardAd(string rewardZoneId)
    {
        if(rewardZoneId == zoneIdReward1)
        {
            if (IsRewardLoading1 || IsRewardLoaded1)
            {
                return;
            }
        }
        else if(rewardZoneId == zoneIdReward2)
        {
            if (IsRewardLoading2 || IsRewardLoaded2)
            {
                return;
            }
        }
        else if(rewardZoneId == zoneIdReward3)
        {
            if (IsRewardLoading3 || IsRewardLoaded3)
            {
                return;
            }
        }


        AppLovin.LoadRewardedInterstitial(rewardZoneId);
        if(rewardZoneId == zoneIdReward1)
        {
            IsRewardLoading1 = true;
            Debug.Log(DebugTag + "reward1 load ad");
        }
        else if(rewardZoneId == zoneIdReward2)
        {
            IsRewardLoading2 = true;
            Debug.Log(DebugTag + "reward2 load ad");
        }
        else if(rewardZoneId == zoneIdReward3)
        {
            IsRewardLoading3 = true;
            Debug.Log(DebugTag + "reward3 load ad");
        }
    }



    /// <summary>
    /// The outcome of the play is reported later by the HIDDENREWARDED branch.
    /// </summary>
    public void ShowRewardAd(string rewardZoneId)
    {
        
        if(rewardZoneId == zoneIdReward1)
        {
            IsRewardLoaded1 = false;
            Debug.Log(DebugTag + "reward1 show");
        }
        else if(rewardZoneId == zoneIdReward2)
        {
            IsRewardLoaded2 = false;
            Debug.Log(DebugTag + "reward2 show");
        }
        else if(rewardZoneId == zoneIdReward3)
        {
            IsRewardLoaded3 = false;
            Debug.Log(DebugTag + "reward3 show");
        }
        AppLovin.ShowRewardedInterstitialForZoneId(rewardZoneId);
    }
    #endregion 激励广告

}
