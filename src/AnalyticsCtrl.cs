/*
 * Forwards one analytics event to Google Analytics and to Facebook App Events. Each is sent only
 * when that SDK reports itself initialized, so events sent before start-up are dropped and not
 * queued.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;

public static class AnalyticsCtrl
{
    //google只需要这三个参数
    public static void PostEvent(string category, string action, string label)
    {
        //google ga
        if (GoogleAnalyticsV4.instance != null && GoogleAnalyticsV4.instance.initialized)
        {
            EventHitBuilder eventHit = new EventHitBuilder();
            eventHit
                .SetEventCategory(category) //模块
                .SetEventAction(action); //名称

            // The label is optional for Google Analytics, and a null or empty label is left off
            // the hit.
            if (!string.IsNullOrEmpty(label))
            {
                eventHit.SetEventLabel(label);
            }
            Debug.Log("New GA Event:" + category + "-" + action);
            GoogleAnalyticsV4.instance.LogEvent(eventHit);
        }

        if (FB.IsInitialized)
        {
            Dictionary<string, object> eventParams = new Dictionary<string, object>();
            // The label is keyed by the action name. An action equal to "ACTION_EVENT" makes the
            // next Add throw, since Dictionary.Add rejects duplicate keys.
            eventParams.Add(action, label);
            eventParams.Add("ACTION_EVENT", action);
            FB.LogAppEvent(category, 0f, eventParams);
        }
    }
}
