// Stand-in for the AppLovin SDK: zone loads fill after ~2 s; events reach the listener object by name through SendMessage.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static readonly HashSet<string> inters = new HashSet<string>(), rewards = new HashSet<string>();

    public static void InitializeSdk() => Debug.Log("[AppLovin] initialize");

    public static void SetUnityAdListener(string gameObjectName)
    {
        Debug.Log("[AppLovin] listener " + gameObjectName);
        listener = gameObjectName;
    }

    public static bool IsIncentInterstitialReady(string zoneId) => rewards.Contains(zoneId);
    public static bool HasPreloadedInterstitial(string zoneId) => inters.Contains(zoneId);

    public static void PreloadInterstitial(string zoneId) => AdFill.Load("applovin", "[AppLovin]", "interstitial " + zoneId, zoneId,
        () => { inters.Add(zoneId); Send("LOADEDINTER"); }, e => Send("LOADINTERFAILED"));

    public static void LoadRewardedInterstitial(string zoneId) => AdFill.Load("applovin", "[AppLovin]", "rewarded " + zoneId, zoneId,
        () => { rewards.Add(zoneId); Send("LOADEDREWARDED"); }, e => Send("LOADREWARDEDFAILED"));

    public static void ShowInterstitialForZoneId(string zoneId)
    {
        bool ready = inters.Remove(zoneId);
        Debug.Log("[AppLovin] show interstitial " + zoneId + (ready ? "" : " (not loaded)"));
        if (ready) Send("HIDDENINTER");
    }

    // Reward approval (unless skipped), then hidden: the listener reads the approval when the ad hides.
    public static void ShowRewardedInterstitialForZoneId(string zoneId)
    {
        bool ready = rewards.Remove(zoneId);
        Debug.Log("[AppLovin] show rewarded " + zoneId + (!ready ? " (not loaded)" : AdFill.Skip ? " (skipped)" : ""));
        if (!ready) return;
        if (!AdFill.Skip) Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    /// <summary>
    /// Hands the event over at once, inside the show call or the load callback. The real SDK sends
    /// its events from native code through UnitySendMessage, so they arrive on a later frame, after
    /// the ad has played.
    /// </summary>
    static void Send(string ev)
    {
        Debug.Log("[AppLovin] event " + ev + " to " + listener);
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
    }
}
