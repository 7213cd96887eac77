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
    internal class State
    {
        public Action opened, closed, started, ended, interReady, interClosed, interShown;
        public Action<bool> availability;
        public Action<IronSourcePlacement> rewarded, clicked;
        public Action<IronSourceError> showFailed, interFailed;
    }
    internal static State S => Session<State>.Get();
    static State P => Session<State>.Peek();

    public static event Action onRewardedVideoAdOpenedEvent { add => S.opened += value; remove => P.opened -= value; }
    public static event Action onRewardedVideoAdClosedEvent { add => S.closed += value; remove => P.closed -= value; }
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent { add => S.availability += value; remove => P.availability -= value; }
    public static event Action onRewardedVideoAdStartedEvent { add => S.started += value; remove => P.started -= value; }
    public static event Action onRewardedVideoAdEndedEvent { add => S.ended += value; remove => P.ended -= value; }
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent { add => S.rewarded += value; remove => P.rewarded -= value; }
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent { add => S.showFailed += value; remove => P.showFailed -= value; }
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent { add => S.clicked += value; remove => P.clicked -= value; }
    public static event Action onInterstitialAdReadyEvent { add => S.interReady += value; remove => P.interReady -= value; }
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent { add => S.interFailed += value; remove => P.interFailed -= value; }
    public static event Action onInterstitialAdClosedEvent { add => S.interClosed += value; remove => P.interClosed -= value; }
    public static event Action onInterstitialAdShowSucceededEvent { add => S.interShown += value; remove => P.interShown -= value; }
}

public class IronSource
{
    class State { public bool rewardReady, interReady; public string appKey; }
    static State S => Session<State>.Get();
    static IronSourceEvents.State E => IronSourceEvents.S;

    public static IronSource Agent { get; } = new IronSource();
    public static string unityVersion() => "stand-in";

    public void reportAppStarted() => Debug.Log("[ironSource] app started");
    public string getAdvertiserId() => "";
    public void validateIntegration() => Debug.Log("[ironSource] validate integration");
    public void setUserId(string userId) => Debug.Log("[ironSource] user " + userId);
    public void onApplicationPause(bool paused) => Debug.Log("[ironSource] pause " + paused);

    public void init(string appKey)
    {
        Debug.Log("[ironSource] init " + appKey);
        if (S.appKey != null) return;
        S.appKey = appKey;
        LoadRewarded();
    }

    // The SDK loads rewarded video by itself: after init and after each show.
    static void LoadRewarded() => AdFill.Load("ironsource", "[ironSource]", "rewarded " + S.appKey,
        () => { S.rewardReady = true; E.availability?.Invoke(true); }, e => E.availability?.Invoke(false));

    public bool isRewardedVideoAvailable() => S.rewardReady;

    // Opened, started, then ended and rewarded (unless skipped), then closed: the reward comes before the close.
    public void showRewardedVideo()
    {
        Debug.Log("[ironSource] show rewarded" + (!S.rewardReady ? " (not available)" : AdFill.Skip ? " (skipped)" : ""));
        if (!S.rewardReady) { E.showFailed?.Invoke(new IronSourceError(0, "No ads to show")); return; }
        S.rewardReady = false;
        E.availability?.Invoke(false);
        E.opened?.Invoke();
        E.started?.Invoke();
        if (!AdFill.Skip) { E.ended?.Invoke(); E.rewarded?.Invoke(new IronSourcePlacement("reward", 1)); }
        E.closed?.Invoke();
        LoadRewarded();
    }

    public void loadInterstitial() => AdFill.Load("ironsource", "[ironSource]", "interstitial",
        () => { S.interReady = true; E.interReady?.Invoke(); }, e => E.interFailed?.Invoke(new IronSourceError(0, e)));

    public bool isInterstitialReady() => S.interReady;

    public void showInterstitial()
    {
        Debug.Log("[ironSource] show interstitial" + (S.interReady ? "" : " (not loaded)"));
        if (!S.interReady) return;
        S.interReady = false;
        E.interShown?.Invoke();
        E.interClosed?.Invoke();
    }
}
