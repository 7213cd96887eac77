/*
 * Wraps a Unity Ads interstitial. LoadAd only asks whether the placement is ready and records the
 * answer in isLoaded. ShowAd plays the ad, and HandleShowResult asks InterAd_Ctrl to load again
 * whatever the outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Unity_Inter
{
    public bool isLoaded;
    private string DebugTag = "InterAd ";
    string GameIDAndroid = string.Empty;
    string GameIDIos = "YOUR_UNITY_GAME_ID";
    public void Init()
    {
        // Only GameIDAndroid is passed, and GameIDIos is not read in this class.
        Advertisement.Initialize(GameIDAndroid);
    }

    public void LoadAd(string AdId)
    {
        // Once set, isLoaded stays true until ShowAd or a show result clears it, so later calls
        // skip the readiness check.
        if (isLoaded)
        {
            return;
        }
        if (Advertisement.IsReady(AdId))
        {
            Debug.Log(DebugTag + " unityadisloaded");
            isLoaded = true;
        }
        else
        {
            isLoaded = false;
        }

    }

    public void ShowAd(string AdId)
    {
        // Cleared before showing, so LoadAd checks readiness again even if no result callback
        // arrives.
        isLoaded = false;
        Debug.Log(DebugTag + " unityadisShow");
        ShowOptions options = new ShowOptions
        {
            resultCallback = HandleShowResult
        };
        Advertisement.Show(AdId, options);
    }

    public void HandleShowResult(ShowResult result)
    {
        // Finished, Skipped and Failed all reset the same way.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log(DebugTag + "The ad was successfully shown.");
                isLoaded = false;
                InterAd_Ctrl.Instance.LoadInterAd();
                break;
            case ShowResult.Skipped:
                Debug.Log(DebugTag + "The ad was skipped before reaching the end.");
                isLoaded = false;
                InterAd_Ctrl.Instance.LoadInterAd();
                break;
            case ShowResult.Failed:
                Debug.Log(DebugTag + "The ad failed to be shown.");
                isLoaded = false;
                InterAd_Ctrl.Instance.LoadInterAd();
                break;
        }
    }
}
