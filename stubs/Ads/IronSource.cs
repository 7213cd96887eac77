// Stand-in for the ironSource SDK: after init a rewarded video fills itself (~2 s), interstitials fill on request.
using System;
using StandIn;
using UnityEngine;

public class IronSourceError
{
    readonly int code;
    readonly string description;
    public IronSourceError(int code, string description) { this.code = code; this.description = description; }
    public int getCode() => code;
    public string getDescription() => description;
}

public class IronSourcePlacement
{
    readonly string name;
    readonly int amount;
    public IronSourcePlacement(string rewardName, int rewardAmount) { name = rewardName; amount = rewardAmount; }
    public string getRewardName() => name;
    public int getRewardAmount() => amount;
}

public class IronSourceConfig
{
    public static readonly IronSourceConfig Instance = new IronSourceConfig();
    public void setClientSideCallbacks(bool status) => Debug.Log("[ironSource] client side callbacks " + status);
}

public static class IronSourceEvents
{
    internal static Action opened, closed, started, ended, interReady, interClosed, interShown;
    internal static Action<bool> availability;
    internal static Action<IronSourcePlacement> rewarded, clicked;
    internal static Action<IronSourceError> showFailed, interFailed;

    public static event Action onRewardedVideoAdOpenedEvent { add => opened += value; remove => opened -= value; }
    public static event Action onRewardedVideoAdClosedEvent { add => closed += value; remove => closed -= value; }
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent { add => availability += value; remove => availability -= value; }
    public static event Action onRewardedVideoAdStartedEvent { add => started += value; remove => started -= value; }
    public static event Action onRewardedVideoAdEndedEvent { add => ended += value; remove => ended -= value; }
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent { add => rewarded += value; remove => rewarded -= value; }
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent { add => showFailed += value; remove => showFailed -= value; }
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent { add => clicked += value; remove => clicked -= value; }
    public static event Action onInterstitialAdReadyEvent { add => interReady += value; remove => interReady -= value; }
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent { add => interFailed += value; remove => interFailed -= value; }
    public static event Action onInterstitialAdClosedEvent { add => interClosed += value; remove => interClosed -= value; }
    public static event Action onInterstitialAdShowSucceededEvent { add => interShown += value; remove => interShown -= value; }
}

public class IronSource
{
    static bool rewardReady, interReady;
    static string appKey;

    public static IronSource Agent { get; } = new IronSource();
    public static string unityVersion() => "stand-in";

    public void reportAppStarted() => Debug.Log("[ironSource] app started");
    public string getAdvertiserId() => "";
    public void validateIntegration() => Debug.Log("[ironSource] validate integration");
    public void setUserId(string userId) => Debug.Log("[ironSource] user " + userId);
    /// <summary>
    /// Only logs; the real call passes pause and resume on to the native SDK.
    /// </summary>
    public void onApplicationPause(bool paused) => Debug.Log("[ironSource] pause " + paused);

    public void init(string appKey)
    {
        Debug.Log("[ironSource] init " + appKey);
        if (IronSource.appKey != null) return;
        IronSource.appKey = appKey;
        LoadRewarded();
    }

    // The SDK loads rewarded video by itself: after init and after each show.
    static void LoadRewarded() => AdFill.Load("ironsource", "[ironSource]", "rewarded " + appKey, appKey,
        () => { rewardReady = true; IronSourceEvents.availability?.Invoke(true); }, e => IronSourceEvents.availability?.Invoke(false));

    public bool isRewardedVideoAvailable() => rewardReady;

    // Opened, started, then ended and rewarded (unless skipped), then closed: the reward comes before the close.
    public void showRewardedVideo()
    {
        Debug.Log("[ironSource] show rewarded" + (!rewardReady ? " (not available)" : AdFill.Skip ? " (skipped)" : ""));
        // Every callback below runs synchronously inside this call, while the real SDK raises them
        // later as the video opens and plays and the user closes it.
        if (!rewardReady) { IronSourceEvents.showFailed?.Invoke(new IronSourceError(0, "No ads to show")); return; }
        rewardReady = false;
        IronSourceEvents.availability?.Invoke(false);
        IronSourceEvents.opened?.Invoke();
        IronSourceEvents.started?.Invoke();
        if (!AdFill.Skip) { IronSourceEvents.ended?.Invoke(); IronSourceEvents.rewarded?.Invoke(new IronSourcePlacement("reward", 1)); }
        IronSourceEvents.closed?.Invoke();
        LoadRewarded();
    }

    public void loadInterstitial() => AdFill.Load("ironsource", "[ironSource]", "interstitial", appKey,
        () => { interReady = true; IronSourceEvents.interReady?.Invoke(); }, e => IronSourceEvents.interFailed?.Invoke(new IronSourceError(0, e)));

    public bool isInterstitialReady() => interReady;

    public void showInterstitial()
    {
        Debug.Log("[ironSource] show interstitial" + (interReady ? "" : " (not loaded)"));
        if (!interReady) return;
        interReady = false;
        // Shown and closed fire together, with no time on screen between them, unlike the SDK,
        // where the close waits for the user.
        IronSourceEvents.interShown?.Invoke();
        IronSourceEvents.interClosed?.Invoke();
    }
}
