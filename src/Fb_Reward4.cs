/*
 * Wraps one Audience Network rewarded video ad: LoadAd replaces any earlier ad object, registers
 * the new one with this GameObject and wires the SDK callbacks, which keep isLoading and isLoaded
 * in step and pass results on as this class's events; ShowAd then plays the current object. The
 * four events are invoked with no null check, so each must have a subscriber before the SDK calls
 * back.
 */
using AudienceNetwork;
using System;
using UnityEngine;

/// <summary>
/// Fourth rewarded video slot, loaded, checked and shown by RewardAd_Ctrl like the other three,
/// with its own flags and events.
/// </summary>
public class Fb_Reward4 : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; a later instance leaves it pointing at the first one.
    /// </summary>
    public static Fb_Reward4 Instance;

    private RewardedVideoAd FB_RewardAd;
    public bool isLoading = false;
    public bool isLoaded = false;
    string DebugTag = "FbRewardAd4 ";

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void LoadAd(string AdId)
    {
        // A pending request or a filled ad makes the call do nothing, so calling LoadAd repeatedly
        // starts at most one request at a time.
        if (isLoaded || isLoading)
        {
            return;
        }

        Debug.Log(DebugTag + "fb is loading");
        isLoading = true;
        if (FB_RewardAd != null)
        {
            FB_RewardAd.Dispose();
        }
        FB_RewardAd = new RewardedVideoAd(AdId);
        FB_RewardAd.Register(gameObject);

        FB_RewardAd.RewardedVideoAdDidLoad = delegate ()
        {
            Debug.Log(DebugTag + "fb is loaded");
            isLoaded = true;
            isLoading = false;
            // Failure also raises OnRewardAdStatusChange, so listeners must read isLoaded to tell
            // a fill from a failure.
            OnRewardAdStatusChange();
        };
        FB_RewardAd.RewardedVideoAdDidFailWithError = delegate (string error)
        {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "fb is failed " + error);
            OnRewardAdStatusChange();
        };
        // A close with the ad still loaded is a skip; a completed view cleared isLoaded first.
        FB_RewardAd.RewardedVideoAdDidClose = delegate ()
        {
            Debug.Log(DebugTag + "Ad is closed");
            if (isLoaded)
            {
                isLoaded = false;
                OnRewardPlayFailed();
                OnRewardAdClosed();
            }
        };
        FB_RewardAd.RewardedVideoAdComplete = delegate ()
        {
            Debug.Log(DebugTag + "Ad is play success");
            isLoaded = false;
            OnRewardedAd();
            OnRewardAdClosed();
        };

        FB_RewardAd.LoadAd();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "FB show");
        // Needs an earlier LoadAd, since FB_RewardAd is only created there.
        FB_RewardAd.Show();
    }
}
