// Stand-in for Unity Ads (UnityEngine.Advertisements): placements fill ~2 s after Initialize and again ~2 s after each show.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initializing, filled;
        static readonly HashSet<string> used = new HashSet<string>();

        public static void Initialize(string gameId)
        {
            Debug.Log("[UnityAds] initialize " + gameId);
            if (initializing) return;
            initializing = true;
            Engine.After(2f, () => { filled = true; Debug.Log("[UnityAds] initialized"); });
        }

        public static bool IsReady(string placementId) =>
            filled && !AdFill.NoFill.Contains("unity") && !used.Contains(placementId);

        // Plays at once: Finished, or Skipped with the skip switch; Failed when nothing is ready.
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = !IsReady(placementId) ? ShowResult.Failed : AdFill.Skip ? ShowResult.Skipped : ShowResult.Finished;
            Debug.Log("[UnityAds] show " + placementId + ": " + result);
            if (result != ShowResult.Failed)
            {
                used.Add(placementId);
                Engine.After(2f, () => used.Remove(placementId));
            }
            options?.resultCallback?.Invoke(result);
        }
    }
}
