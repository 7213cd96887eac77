// Stand-in for Google Analytics v4 for Unity: a scene component that logs each event hit.
using UnityEngine;

public class EventHitBuilder
{
    internal string category, action, label;
    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;
    public bool initialized;

    void Awake()
    {
        instance = this;
        initialized = true;
        Debug.Log("[GA] initialized");
    }

    /// <summary>
    /// Only logs the hit; the real component sends it to Google Analytics.
    /// </summary>
    public void LogEvent(EventHitBuilder builder) =>
        Debug.Log("[GA] event " + builder.category + " / " + builder.action + " / " + builder.label);
}
