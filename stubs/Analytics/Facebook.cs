// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): init and app events, each logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static bool initialized;

        public static bool IsInitialized => initialized;

        public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
        {
            Debug.Log("[Facebook] init");
            Engine.After(0f, () =>
            {
                initialized = true;
                Debug.Log("[Facebook] initialized");
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp() => Debug.Log("[Facebook] activate app");

        /// <summary>
        /// App events and purchases are only written to the log here; the real SDK sends them to
        /// Facebook.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Debug.Log("[Facebook] app event " + logEvent + " " + valueToSum + " " + Text(parameters));

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) =>
            Debug.Log("[Facebook] purchase " + logPurchase + " " + currency + " " + Text(parameters));

        static string Text(Dictionary<string, object> parameters) =>
            parameters == null ? "" : "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
    }
}
