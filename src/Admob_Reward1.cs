using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class Admob_Reward1
{
    #if UNITY_ANDROID
    private RewardBasedVideoAd Admob_RewardAd;
    #endif
    public bool isLoading = false;
    public bool isLoaded = false;
    public bool isPlaySuccess = false;

    string DebugTag = "RewardAd1 ";

    public event System.Action OnRewardedAd;
    public event System.Action OnRewardAdStatusChange;
    public event System.Action OnRewardPlayFailed;
    public event System.Action OnRewardAdClosed;

    public void Init()
    {
        #if UNITY_ANDROID
        Admob_RewardAd = RewardBasedVideoAd.Instance;
        Admob_RewardAd.OnAdLoaded += HandleRewardBasedVideoLoadedOne;
        Admob_RewardAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoadOne;
        Admob_RewardAd.OnAdClosed += HandleRewardBasedVideoClosed;
        Admob_RewardAd.OnAdRewarded += HandleRewardBasedVideoToSuccessOne;
        #endif
    }

    void HandleRewardBasedVideoLoadedOne(object sender, EventArgs args)
    {
        Debug.Log(DebugTag + "admob one load success");
        isLoaded = true;
        isLoading = false;
        OnRewardAdStatusChange();
    }

    void HandleRewardBasedVideoFailedToLoadOne(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log(DebugTag + "admob one load failed:" + args.Message);
        isLoaded = false;
        isLoading = false;
        OnRewardAdStatusChange();
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        isLoaded = false;
        isLoading = false;
        OnRewardAdStatusChange();

        if (isPlaySuccess)
        {
            isPlaySuccess = false;
            Debug.Log(DebugTag + "admob one closed fuhuo");
            AdMgr.Instance.InvokeEvent(OnRewardedAd, 0.1f);
        }
        else
        {
            Debug.Log(DebugTag + "admob one closed bufuhuo");
            AdMgr.Instance.InvokeEvent(OnRewardPlayFailed, 0.1f);
        }
        // 奖励视频的产品需要播放完视频关闭之后即触发观看完毕广告播放的回调，并加载下一广告的准备
        OnRewardAdClosed();
    }

    void HandleRewardBasedVideoToSuccessOne(object sender, Reward args)
    {
        isPlaySuccess = true;
        Debug.Log(DebugTag + "admob one play success");
    }

    #if UNITY_ANDROID
    private AdRequest getAdmobRequest()
    {
        return new AdRequest.Builder().Build();
    }
    #endif

    public void LoadAd(string AdId)
    {
        if (isLoaded || isLoading)
        {
            return;
        }
        isLoading = true;
        Debug.Log(DebugTag + "admob  load");
        #if UNITY_ANDROID
        Admob_RewardAd.LoadAd(getAdmobRequest(), AdId);
        #endif
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag + "Admob show");
        #if UNITY_ANDROID
        Admob_RewardAd.Show();
        #endif
    }
}
