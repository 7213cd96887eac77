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
    class State
    {
        public Action<string> started, log;
        public Action<string, AdFinishedEventArgs> finished;
        public Action<string, bool> playable;
        public Action initialized;
        public readonly HashSet<string> ready = new HashSet<string>();
    }
    static State S => Session<State>.Get();

    public static event Action<string> onAdStartedEvent { add => S.started += value; remove => Session<State>.Peek().started -= value; }
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent { add => S.finished += value; remove => Session<State>.Peek().finished -= value; }
    public static event Action<string, bool> adPlayableEvent { add => S.playable += value; remove => Session<State>.Peek().playable -= value; }
    public static event Action<string> onLogEvent { add => S.log += value; remove => Session<State>.Peek().log -= value; }
    public static event Action onInitializeEvent { add => S.initialized += value; remove => Session<State>.Peek().initialized -= value; }

    public static void init(string appId, string[] placements)
    {
        Debug.Log("[Vungle] init " + appId + " placements " + string.Join(",", placements ?? new string[0]));
        Engine.After(0f, () => { Debug.Log("[Vungle] initialized"); S.initialized?.Invoke(); });
    }

    public static void loadAd(string placementId) => AdFill.Load("vungle", "[Vungle]", placementId,
        () => { S.ready.Add(placementId); S.playable?.Invoke(placementId, true); },
        e => { S.log?.Invoke(e + " " + placementId); S.playable?.Invoke(placementId, false); });

    public static bool isAdvertAvailable(string placementId) => S.ready.Contains(placementId);

    // Start, then finished: a completed view unless skipped.
    public static void playAd(string placementId)
    {
        bool ready = S.ready.Remove(placementId);
        Debug.Log("[Vungle] play " + placementId + (!ready ? " (not available)" : AdFill.Skip ? " (skipped)" : ""));
        if (!ready) return;
        S.started?.Invoke(placementId);
        S.finished?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = !AdFill.Skip });
    }
}
