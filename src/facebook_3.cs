/*
 * Manages a third Audience Network interstitial in the same way as the first two. LoadAd guards on
 * isLoading and isLoaded, replaces any earlier ad object, wires the callbacks and requests the ad.
 * After a no-fill error, requests are blocked for 600 seconds, and a close resets the flags and
 * calls InterAd_Ctrl's LoadInterAd.
 */
using AudienceNetwork;
using System;
using UnityEngine;
using DG.Tweening;

public class facebook_3 : MonoBehaviour {

    public static facebook_3 Instance;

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

        // The call returns here while a request is in flight, an ad is ready, or the no-fill wait
        // holds isLoading.
        if (isLoading || isLoaded) {
            return;
        }

        Debug.Log(DebugTag + " fb three is loading");
        isLoading = true;
        if (fbInter != null)
        {
            fbInter.Dispose();
        }
        fbInter = new InterstitialAd(AdId);
        fbInter.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        fbInter.InterstitialAdDidLoad = delegate () {
            Debug.Log(DebugTag + "FB three ad loaded.");
            isLoaded = true;
            isLoading = false;
        };
        fbInter.InterstitialAdDidFailWithError = delegate (string error) {
            Debug.Log(DebugTag + "FB onw ad failed to load with error: " + error);
            isLoaded = false;
            isLoading = false;
            // An error text containing "no fill" in any case starts the wait; any other error
            // allows an immediate retry.
            if(error.ToLower().Contains("no fill")) {
                Debug.Log(DebugTag + "FB three ad failed with no fill then wait for 600f");
                isLoading = true;
                AdMgr.Instance.StartCoroutine(FbOneDelay600SRequest());
            }
        };
        fbInter.InterstitialAdDidClose = delegate () {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "FB three ad closed.");
            interAd.LoadInterAd();
        };

        // Initiate a request to load an ad.
        fbInter.LoadAd();
    }

    /// <summary>
    /// Started on AdMgr's instance; it clears isLoading once 600 seconds have passed.
    /// </summary>
    System.Collections.IEnumerator FbOneDelay600SRequest() {
        yield return new WaitForSeconds(600f);
        isLoading = false;
    }
    public void ShowAd() {
        
        Debug.Log(DebugTag + "FB three show");
        fbInter.Show();
    }
}
