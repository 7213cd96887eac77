/*
 * Loads and shows one Audience Network interstitial for a placement id passed in, and tracks its
 * state in isLoading and isLoaded. LoadAd builds the ad, wires its load, fail and close callbacks,
 * and starts the request, and ShowAd plays it. After a no-fill failure, isLoading stays true for
 * 600 seconds, so LoadAd calls are ignored for that time.
 */
using AudienceNetwork;
using System;
using UnityEngine;
using DG.Tweening;

public class facebook_1 : MonoBehaviour {
    public static facebook_1 Instance;

    private InterstitialAd fbInter;
    public bool isLoading = false;
    public bool isLoaded = false;
    string DebugTag = "InterAd ";
    private InterAd_Ctrl interAd;

    void Awake() {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start() {
        interAd=InterAd_Ctrl.Instance;
    }

    public void LoadAd(string AdId) {
        

        // The flags are reset only by the callbacks or by the no-fill timer.
        if (isLoading|| isLoaded)  {
            return;
        }

        Debug.Log(DebugTag +" fb one is loading");
        isLoading = true;
        // A new ad object is built for every load; the previous one is disposed first.
        if (fbInter != null)
        {
            fbInter.Dispose();
        }
        fbInter = new InterstitialAd(AdId);
        fbInter.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        fbInter.InterstitialAdDidLoad = delegate () {
            Debug.Log(DebugTag + "FB one ad loaded.");
            isLoaded = true;
            isLoading = false;
        };
        fbInter.InterstitialAdDidFailWithError = delegate (string error) {
            Debug.Log(DebugTag + "FB onw ad failed to load with error: " + error);
            isLoaded = false;
            isLoading = false;
            // The match ignores case; any other error leaves both flags false, so the next LoadAd
            // retries at once.
            if(error.ToLower().Contains("no fill")) {
                Debug.Log(DebugTag + "FB one ad failed with no fill then wait for 600f");
                isLoading = true;
                AdMgr.Instance.StartCoroutine(FbOneDelay600SRequest());
            }
        };
        // Each close clears both flags and then calls InterAd_Ctrl's LoadInterAd.
        fbInter.InterstitialAdDidClose = delegate () {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "FB one ad closed.");
            interAd.LoadInterAd();
        };

        // Initiate a request to load an ad.
        fbInter.LoadAd();
    }

    /// <summary>
    /// Runs on AdMgr's instance; once the wait ends, LoadAd can request again.
    /// </summary>
    System.Collections.IEnumerator FbOneDelay600SRequest() {
        yield return new WaitForSeconds(600f);
        isLoading = false;
    }
    public void ShowAd() {
        
        Debug.Log(DebugTag + "FB one show");
        fbInter.Show();
    }
}
