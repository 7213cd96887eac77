// Stand-in for the AppLovin SDK: zone loads fill after ~2 s; events reach the listener object by name through SendMessage.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public static class AppLovin
{
    class State { public string listener; public readonly HashSet<string> inters = new HashSet<string>(), rewards = new HashSet<string>(); }
    static State S => Session<State>.Get();

    public static void InitializeSdk() => Debug.Log("[AppLovin] initialize");

    public static void SetUnityAdListener(string gameObjectName)
    {
        Debug.Log("[AppLovin] listener " + gameObjectName);
        S.listener = gameObjectName;
    }

    public static bool IsIncentInterstitialReady(string zoneId) => S.rewards.Contains(zoneId);
    public static bool HasPreloadedInterstitial(string zoneId) => S.inters.Contains(zoneId);

    public static void PreloadInterstitial(string zoneId) => AdFill.Load("applovin", "[AppLovin]", "interstitial " + zoneId,
        () => { S.inters.Add(zoneId); Send("LOADEDINTER"); }, e => Send("LOADINTERFAILED"));

    public static void LoadRewardedInterstitial(string zoneId) => AdFill.Load("applovin", "[AppLovin]", "rewarded " + zoneId,
        () => { S.rewards.Add(zoneId); Send("LOADEDREWARDED"); }, e => Send("LOADREWARDEDFAILED"));

    public static void ShowInterstitialForZoneId(string zoneId)
    {
        bool ready = S.inters.Remove(zoneId);
        Debug.Log("[AppLovin] show interstitial " + zoneId + (ready ? "" : " (not loaded)"));
        if (ready) Send("HIDDENINTER");
    }

    // Reward approval (unless skipped), then hidden: the listener reads the approval when the ad hides.
    public static void ShowRewardedInterstitialForZoneId(string zoneId)
    {
        bool ready = S.rewards.Remove(zoneId);
        Debug.Log("[AppLovin] show rewarded " + zoneId + (!ready ? " (not loaded)" : AdFill.Skip ? " (skipped)" : ""));
        if (!ready) return;
        if (!AdFill.Skip) Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    static void Send(string ev)
    {
        Debug.Log("[AppLovin] event " + ev + " to " + S.listener);
        GameObject listener = S.listener == null ? null : GameObject.Find(S.listener);
        if (listener != null) listener.SendMessage("onAppLovinEventReceived", ev);
    }
}
