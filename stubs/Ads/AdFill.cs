// Stand-in support for the ad SDKs: the test fill switches and the shared fill delay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class AdFill
    {
        // Networks ("facebook", "admob", "applovin", "vungle", "unity", "ironsource") whose loads fail with "No fill".
        public static readonly HashSet<string> NoFill = new HashSet<string>();
        // A shown rewarded ad is closed before it completes (no reward).
        public static bool Skip;

        // Logs the request; ~2 s of game time later reports loaded, or "No fill" when the id is empty or the network was switched off at the request.
        internal static void Load(string network, string tag, string what, string id, Action loaded, Action<string> failed)
        {
            Debug.Log(tag + " load " + what);
            bool filled = !NoFill.Contains(network) && !string.IsNullOrEmpty(id);
            Engine.After(2f, () =>
            {
                Debug.Log(tag + (filled ? " loaded " : " No fill ") + what);
                if (filled) loaded(); else failed("No fill");
            });
        }
    }
}
