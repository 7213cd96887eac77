// Stand-in for the Vungle SDK: init, placement loads filled after ~2 s, play, and its five events.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked { get; set; }
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    static readonly HashSet<string> ready = new HashSet<string>();

    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string, bool> adPlayableEvent;
    public static event Action<string> onLogEvent;
    public static event Action onInitializeEvent;

    public static void init(string appId, string[] placements)
    {
        Debug.Log("[Vungle] init " + appId + " placements " + string.Join(",", placements ?? new string[0]));
        Engine.After(0f, () => { Debug.Log("[Vungle] initialized"); onInitializeEvent?.Invoke(); });
    }

    public static void loadAd(string placementId) => AdFill.Load("vungle", "[Vungle]", placementId, placementId,
        () => { ready.Add(placementId); adPlayableEvent?.Invoke(placementId, true); },
        e => { onLogEvent?.Invoke(e + " " + placementId); adPlayableEvent?.Invoke(placementId, false); });

    public static bool isAdvertAvailable(string placementId) => ready.Contains(placementId);

    // Start, then finished: a completed view unless skipped.
    public static void playAd(string placementId)
    {
        bool available = ready.Remove(placementId);
        Debug.Log("[Vungle] play " + placementId + (!available ? " (not available)" : AdFill.Skip ? " (skipped)" : ""));
        if (!available) return;
        onAdStartedEvent?.Invoke(placementId);
        // WasCallToActionClicked is never set, so it is always false here, and both events fire at
        // once rather than when the video starts and ends.
        onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = !AdFill.Skip });
    }
}
