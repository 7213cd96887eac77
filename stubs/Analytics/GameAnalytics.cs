// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): logs each design and business event.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => Debug.Log("[GameAnalytics] design " + eventName);

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) =>
            Debug.Log("[GameAnalytics] business " + amount + " " + currency + " " + itemType + " " + itemId + " " + cartType);
    }
}
