using AudienceNetwork;
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Second rewarded video slot. Its state and events are separate from Fb_Reward1, so listeners must
/// subscribe here too.
/// </summary>
public class Fb_Reward2 : MonoBehaviour {

    public static Fb_Reward2 Instance;

    private RewardedVideoAd FB_RewardAd;
    public bool isLoading = false;
    public bool isLoaded = false;
    public bool isPlaySuccess = false;
    string DebugTag = "FbRewardAd2 ";

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;


    void Awake() {
        if (Instance == null)  {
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
            // Raised on both load and failure, so listeners can re-read isLoaded each time.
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

 	    // isPlaySuccess is set right before the test, so OnRewardedAd always fires here and is
 	    // followed by OnRewardAdClosed.
 	    FB_RewardAd.RewardedVideoAdComplete = delegate () {
            Debug.Log(DebugTag + "Ad is playSuccess");
            isPlaySuccess = true;
            // Clearing isLoaded on completion re-opens the LoadAd guard for the next request.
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
	/// FB_RewardAd exists only after LoadAd has run at least once.
	/// </summary>
	public void ShowAd(){
        
        Debug.Log(DebugTag + "FB show");
		FB_RewardAd.Show();
	}

}
