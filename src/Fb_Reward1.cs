using AudienceNetwork;
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// One Audience Network rewarded video slot with its own events. Listeners subscribe to this
/// instance separately from the AppLovin wrapper.
/// </summary>
public class Fb_Reward1 : MonoBehaviour {

    public static Fb_Reward1 Instance;

    private RewardedVideoAd FB_RewardAd;
    public bool isLoading = false;
    public bool isLoaded = false;
    public bool isPlaySuccess = false;
    string DebugTag = "FbRewardAd1 ";

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    void Awake() {
        if (Instance == null)
        {
            Instance = this;
        }
    }

	void Start () {
	}

    public void LoadAd(string AdId) {
        
        if (isLoaded || isLoading) {
            return;
        }

        Debug.Log(DebugTag + "fb is loading");
        isLoading = true;

        if (FB_RewardAd != null)
        {
            FB_RewardAd.Dispose();
        }
        FB_RewardAd = new RewardedVideoAd(AdId);
		FB_RewardAd.Register (gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		FB_RewardAd.RewardedVideoAdDidLoad = delegate () {
			Debug.Log(DebugTag + "fb is loaded");
			isLoaded = true;
            isLoading = false;
            // Fires on both load and failure, so listeners see every change of isLoaded.
            OnRewardAdStatusChange();
            
		};
		FB_RewardAd.RewardedVideoAdDidFailWithError = delegate (string error) {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "fb is failed " +error);
            OnRewardAdStatusChange();
        };
 	    // After a completed view the complete callback has cleared isLoaded and raised the reward
 	    // and close. A close with the ad still loaded is a skip: it reports failure and close.
 	    FB_RewardAd.RewardedVideoAdDidClose = delegate () {
            Debug.Log(DebugTag + "Ad is closed relly");
            if (isLoaded)
            {
                isLoaded = false;
                OnRewardPlayFailed();
                OnRewardAdClosed();
            }
        };

 	    // isPlaySuccess is set to true just above the check, so this path always raises
 	    // OnRewardedAd and then OnRewardAdClosed.
 	    FB_RewardAd.RewardedVideoAdComplete = delegate () {
            Debug.Log(DebugTag + "Ad is play success");
            isPlaySuccess = true;
            // isLoaded is cleared here, which is what lets the next LoadAd start a new request.
            isLoaded = false;
            Debug.Log(DebugTag + "Ad is closed");
            
            if (isPlaySuccess)
            {
                OnRewardedAd();
            }
            else
            {
                OnRewardPlayFailed();
            }
            OnRewardAdClosed();
		};

		// Initiate the request to load the ad.
		FB_RewardAd.LoadAd();
	}

	/// <summary>
	/// Needs a prior LoadAd, because FB_RewardAd is null until then.
	/// </summary>
	public void ShowAd(){
        
        Debug.Log(DebugTag + "FB show");
		FB_RewardAd.Show();
	}

}
