/*
 * Uses the same readiness polling for a rewarded placement, but reports through four events
 * instead of reloading itself. HandleShowResult turns each show outcome into reward, status,
 * failure and close events.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class Unity_Reward
{
    public bool isLoaded;
    private string DebugTag = "RewardAd ";
    string GameIDAndroid = string.Empty;
    string GameIDIos = "YOUR_UNITY_GAME_ID";

    /// <summary>
    /// These events are raised without a null check, so each needs a subscriber before LoadAd or a
    /// show result raises it.
    /// </summary>
    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;
    public void Init()
    {
        Advertisement.Initialize(GameIDAndroid);
    }

    public void LoadAd(string AdId)
    {
        if (isLoaded)
        {
            return;
        }
        if (Advertisement.IsReady(AdId))
        {
            Debug.Log(DebugTag + " unityadisloaded");
            isLoaded = true;
            // Raised only on a change from not ready to ready, because a set isLoaded returns
            // early.
            OnRewardAdStatusChange();
        }
        else
        {
            isLoaded = false;
        }
    }

    public void ShowAd(string AdId)
    {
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
        switch (result)
        {
            // The reward is raised before the status change and close, so listeners grant it
            // before reacting to the close.
            case ShowResult.Finished:
                Debug.Log(DebugTag + "The ad was successfully shown.");
                OnRewardedAd();
                isLoaded = false;
                OnRewardAdStatusChange();
                OnRewardAdClosed();
                break;
            // A skip counts as a failed play and also closes, with no reward.
            case ShowResult.Skipped:
                Debug.Log(DebugTag + "The ad was skipped before reaching the end.");
                isLoaded = false;
                OnRewardAdStatusChange();
                OnRewardPlayFailed();
                OnRewardAdClosed();
                break;
            // A failure only reports a status change, and no failure or close event is raised.
            case ShowResult.Failed:
                Debug.Log(DebugTag + "The ad failed to be shown.");
                isLoaded = false;
                OnRewardAdStatusChange();
                break;
        }
    }
}
