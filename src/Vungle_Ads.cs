using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Vungle interstitial and rewarded ads. placementIdList[0] is the interstitial and [1] the
/// rewarded placement, each with its own loading and loaded flags.
/// </summary>
public class Vungle_Ads : MonoSingleton<Vungle_Ads>
{
    private string DebugTag = "Vungle_Ad ";
    public bool isInterLoading;
    public bool isInterLoaded;
    public bool isRewardLoading;
    public bool isRewardLoaded;

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    bool isFirstInit = true;
    List<string> placementIdList = new List<string>();
    string appID = Config_IOS.AD_DEFAULT_VUNGLE_APP_ID;

    bool isVungleCanLoad;

    public void Init()
    {
        // Empty ids are skipped, so both server ids must be non-empty. Otherwise index 1 is
        // missing and every reward lookup throws.
        if (ServerConfig.vungleIdArr[0] != null && ServerConfig.vungleIdArr[0] != string.Empty)
        {
            placementIdList.Add(ServerConfig.vungleIdArr[0]);
        }
        if (ServerConfig.vungleIdArr[1] != null && ServerConfig.vungleIdArr[1] != string.Empty)
        {
            placementIdList.Add(ServerConfig.vungleIdArr[1]);
        }
        // On Android, replaces the iOS app id set by the field initializer.
#if UNITY_ANDROID
        appID = Config_Android.AD_DEFAULT_VUNGLE_APP_ID;
#endif
    }

    private void initializeEventHandlers()
    {
        Vungle.onAdStartedEvent += (placementID) =>
            UnityEngine.Debug.Log(DebugTag + "Ad " + placementID + " is starting!  Pause your game  animation or sound here.");

        //Invoked when an ad finishes playing
        Vungle.onAdFinishedEvent += (placementID, args) =>
        {
            UnityEngine.Debug.Log(DebugTag + "Ad finished - placementID " + placementID + ", was call to action clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);
            // Any placement other than the rewarded one is treated as an interstitial here.
            if (placementIdList[1] == placementID)
            {
                isRewardLoaded = false;
                isRewardLoading = false;
                OnRewardAdStatusChange();

                // The reward is raised only for a completed view, and before the close. The close
                // is raised either way.
                if (args.IsCompletedView)
                {
                    UnityEngine.Debug.Log(DebugTag + "reward is 完成观看，奖励逻辑");
                    OnRewardedAd();
                }

                OnRewardAdClosed();
            }
            else
            {
                isInterLoaded = false;
                isInterLoading = false;
                InterAd_Ctrl.Instance.LoadInterAd();
                UnityEngine.Debug.Log(DebugTag + "inter close");
            }
        };

        //Invoked when ad playability changes (indicates preloading is complete)
        Vungle.adPlayableEvent += (placementID, adPlayable) =>
        {
            UnityEngine.Debug.Log(DebugTag + "Ad's playable state has been changed! placementID " + placementID + ". Now: " + adPlayable);
            if (adPlayable)
            {
                if (placementID == placementIdList[1])
                {
                    UnityEngine.Debug.Log(DebugTag + "reward Loaded");
                    isRewardLoaded = true;
                    isRewardLoading = false;
                    OnRewardAdStatusChange();
                }
                else
                {
                    UnityEngine.Debug.Log(DebugTag + "inter Loaded");
                    isInterLoaded = true;
                    isInterLoading = false;
                }
            }
            else
            {
                // A false state clears the flags of the placement it names, as a true one sets them.
                if (placementID == placementIdList[1])
                {
                    UnityEngine.Debug.Log(DebugTag + "reward Load failed");
                    isRewardLoaded = false;
                    isRewardLoading = false;
                }
                else
                {
                    UnityEngine.Debug.Log(DebugTag + "inter Load failed");
                    isInterLoaded = false;
                    isInterLoading = false;
                }
            }

        };

        //Log events which occur from native UI interactions for additional context
        Vungle.onLogEvent += (log) =>
            UnityEngine.Debug.Log(DebugTag + "Log: " + log);

        Vungle.onInitializeEvent += () =>
        {
            // Until this fires, LoadAd returns without loading.
            isVungleCanLoad = true;
            UnityEngine.Debug.Log(DebugTag + "VungleAds can Load" + isVungleCanLoad);
            UnityEngine.Debug.Log(DebugTag + "Vungle SDK initialized");
        };
    }

    public void LoadAd(string VunglePlacementID)
    {
        // Handlers are attached after Vungle.init, so isVungleCanLoad is still false below and the
        // first call never loads.
        if (isFirstInit)
        {
            isFirstInit = false;
            Init();
            string[] pIDs = ServerConfig.vungleIdArr;
            // SDK init
            Vungle.init(appID, pIDs);
            initializeEventHandlers();
        }

        // Ids matching neither placement are ignored.
        if (placementIdList[1] == VunglePlacementID)
        {
            if (isRewardLoading || isRewardLoaded || !isVungleCanLoad)
            {
                return;
            }
            UnityEngine.Debug.Log(DebugTag + "reward is begin loading");
            Vungle.loadAd(VunglePlacementID);
            isRewardLoading = true;
        }
        else if (placementIdList[0] == VunglePlacementID)
        {
            if (isInterLoading || isInterLoaded || !isVungleCanLoad)
            {
                return;
            }
            UnityEngine.Debug.Log(DebugTag + "inter is begin loading");
            Vungle.loadAd(VunglePlacementID);
            isInterLoading = true;
        }
    }

    public void ShowAd(string VunglePlacementID)
    {
        UnityEngine.Debug.Log(DebugTag + "Vungle is show");
        // The loaded flag is cleared before play, and the loading flags are cleared by the
        // finished event. Ids matching neither placement are still played if available.
        if (Vungle.isAdvertAvailable(VunglePlacementID))
        {
            if (placementIdList[1] == VunglePlacementID)
            {
                UnityEngine.Debug.Log(DebugTag + "reward is Showing");
                isRewardLoaded = false;
            }
            else if (placementIdList[0] == VunglePlacementID)
            {
                UnityEngine.Debug.Log(DebugTag + "inter is Showing");
                isInterLoaded = false;
            }
            Vungle.playAd(VunglePlacementID);
        }
    }
}
