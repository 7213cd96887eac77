/*
 * Manages a second Audience Network interstitial. LoadAd builds the ad and sets its callbacks, and
 * ShowAd plays it. The isLoading and isLoaded flags stop duplicate requests. A no-fill error holds
 * isLoading true for 600 seconds, and each close calls InterAd_Ctrl's LoadInterAd.
 */
using AudienceNetwork;
using System;
using UnityEngine;
using DG.Tweening;

public class facebook_2 : MonoBehaviour {

    public static facebook_2 Instance;

    private InterstitialAd fbInter;
    public bool isLoading = false;
    public bool isLoaded = false;
    string DebugTag = "InterAd ";
    private InterAd_Ctrl interAd;

    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    void Start() {
        interAd=InterAd_Ctrl.Instance;
    }

    public void LoadAd(string AdId) {

        // Skipped while a request is pending, an ad is ready, or the no-fill wait is running.
        if (isLoading || isLoaded) {
            return;
        }

        Debug.Log(DebugTag + " fb two is loading");
        isLoading = true;
        // The previous ad object is disposed before a new one replaces it.
        if (fbInter != null)
        {
            fbInter.Dispose();
        }
        fbInter = new InterstitialAd(AdId);
        fbInter.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        fbInter.InterstitialAdDidLoad = delegate () {
            Debug.Log(DebugTag + "FB two ad loaded.");
            isLoaded = true;
            isLoading = false;
        };
        fbInter.InterstitialAdDidFailWithError = delegate (string error) {
            Debug.Log(DebugTag + "FB two ad failed to load with error: " + error);
            isLoaded = false;
            isLoading = false;
            // The check ignores case; other errors leave both flags false so that an immediate
            // retry is possible.
            if (error.ToLower().Contains("no fill")) {
                Debug.Log(DebugTag + "FB two ad failed with no fill then wait for 600f");
                isLoading = true;
                AdMgr.Instance.StartCoroutine(FbOneDelay600SRequest());
            }
            Debug.Log(DebugTag + "FB two ad failed ");
        };
        fbInter.InterstitialAdDidClose = delegate () {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "FB two ad closed.");
            interAd.LoadInterAd();
        };

        // Initiate a request to load an ad.
        fbInter.LoadAd();
    }

    /// <summary>
    /// Clearing isLoading after the 600-second wait lets LoadAd send a request again.
    /// </summary>
    System.Collections.IEnumerator FbOneDelay600SRequest() {
        yield return new WaitForSeconds(600f);
        isLoading = false;
    }
    public void ShowAd() {
        
        Debug.Log(DebugTag + "FB two show");
        fbInter.Show();
    }
}
