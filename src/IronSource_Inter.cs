/*
 * Loads and shows an ironSource interstitial, tracking its state in isLoading and isLoaded, which
 * the SDK's event handlers set. Awake subscribes the handlers and OnDestroy removes them; LoadAd
 * starts a load only while both flags are false, and the ready, failed, shown and closed events
 * move the flags back and forth.
 */
using UnityEngine;

/// <summary>
/// Interstitial through ironSource. The SDK keeps one interstitial, so the id from the server list
/// is only logged. A close asks InterAd_Ctrl for the next load, as the other networks do.
/// </summary>
public class IronSource_Inter : MonoBehaviour
{
    public static IronSource_Inter Instance;
    private string DebugTag = "InterAd ironsource ";
    public bool isLoading;
    public bool isLoaded;

    void Awake()
    {
        // Only the first instance becomes Instance, but every instance subscribes its handlers
        // below.
        if (null == Instance)
        {
            Instance = this;
        }
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
    }

    void OnDestroy()
    {
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
    }

    public void LoadAd(string AdId)
    {
        // While a load is pending or an ad is waiting, the call does nothing, so repeated calls
        // start at most one load.
        if (isLoading || isLoaded)
        {
            return;
        }
        Debug.Log(DebugTag + "is loading " + AdId);
        isLoading = true;
        IronSource.Agent.loadInterstitial();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "show");
        // When no ad is ready nothing is shown and neither flag changes.
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        else
        {
            Debug.Log(DebugTag + "show failed: not ready");
        }
    }

    void InterstitialAdReadyEvent()
    {
        Debug.Log(DebugTag + "loaded");
        isLoaded = true;
        isLoading = false;
    }

    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
        Debug.Log(DebugTag + "failed to load, code : " + error.getCode() + ", description : " + error.getDescription());
        // Clearing both flags lets the next LoadAd start a new load.
        isLoaded = false;
        isLoading = false;
    }

    void InterstitialAdShowSucceededEvent()
    {
        Debug.Log(DebugTag + "shown");
        isLoaded = false;
    }

    void InterstitialAdClosedEvent()
    {
        Debug.Log(DebugTag + "closed");
        // Both flags are cleared before asking for the next load, so that LoadAd is not skipped.
        isLoaded = false;
        isLoading = false;
        InterAd_Ctrl.Instance.LoadInterAd();
    }
}
