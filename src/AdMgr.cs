/*
 * Acts as a singleton front for three ad controllers: it creates the reward-video controller and
 * takes the interstitial and banner controllers from their own static instances. Start must run
 * before GetArr, which gives each controller its server config, initializes it and starts loading.
 * A reward request with a callback adds it to AdPlayResult, and the first later success or failure
 * report invokes and clears it. InvokeEvent runs any callback after a delay through a coroutine on
 * this object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class AdMgr : MonoBehaviour {
    [HideInInspector]
    public static AdMgr Instance;

    private InterAd_Ctrl interAd;
    private RewardAd_Ctrl rewardVideoAd;
    private Banner_Ctrl bannerAd;

    private double lastShowAdTime;
    private int playedGameCount;

    void Start()
    {
        // A second AdMgr returns here without taking Instance, so its controller fields stay null.
        if (Instance != null)
            return;
        
        Instance = this;
        DontDestroyOnLoad(gameObject);

        rewardVideoAd = new RewardAd_Ctrl();
        interAd = InterAd_Ctrl.Instance;
        bannerAd = Banner_Ctrl.Instance;
    }

    public void GetArr()
    {
        // For each controller the order is config, then Init, then load; calling this before Start
        // leaves rewardVideoAd null.
        rewardVideoAd.adArr = ServerConfig.GetRewardvideoAdConfig();
        Debug.Log("是服务器信息初始化");
        rewardVideoAd.Init();
        LoadRewardAd();
        interAd.adArr = ServerConfig.GetInterAdConfig();
        interAd.Init();
        LoadInterAd();
        bannerAd.adArr = ServerConfig.GetBannerAdConfig();
        bannerAd.Init();
        bannerAd.LoadBannerAd();
    }

    event Action<bool> AdPlayResult;//是否看完视频
    event Action OnRewardVideoAdStatusChange;//激励视频的状态发生改变了

    public bool IsRewardVideoAdLoaded{
        get {
            if (rewardVideoAd != null)
            {
                return rewardVideoAd.IsRewardVideoAdLoaded();
            }
            return false;
        }
    }

    public void ShowInterAd()
    {
        interAd.ShowInterAd();
    }

    public void ShowRewardAd()
    {
        if (rewardVideoAd != null)
        {
            rewardVideoAd.ShowRewardAd();
        }
    }

    public void ShowRewardAd(Action<bool> playResult)
    {
        UiWait.Self.SetShow();
        // Callbacks add up with +=, so several requests made before one result all receive that
        // same result.
        AdPlayResult += playResult;
        rewardVideoAd.ShowRewardAd();
    }

    public void LoadRewardAd()
    {
        GA_Ctrl.GA_RewardRequest();
        rewardVideoAd.LoadRewardAd();
    }

    public void LoadInterAd()
    {
        interAd.LoadInterAd();
    }

    /// <summary>
    /// Called when [rewarded ad].
    /// </summary>
    public void OnRewardedAd()
    {
        Debug.Log("Reward play success for reward ");
        if (AdPlayResult != null)
        {
            // Invoking and then nulling makes each registered callback fire at most once; a
            // success with no listener is only logged.
            AdPlayResult(true);
            AdPlayResult = null;
        }
    }

    /// <summary>
    /// Called when [reward ad status change].
    /// </summary>
    public void OnRewardAdStatusChange()
    {
        Debug.Log("Reward status:" + rewardVideoAd.IsRewardVideoAdLoaded() + " Reward return value:" + IsRewardVideoAdLoaded);
        if (OnRewardVideoAdStatusChange != null)
        {
            OnRewardVideoAdStatusChange();
        }
    }

    /// <summary>
    /// Called when [reward play failed].
    /// </summary>
    public void OnRewardPlayFailed()
    {
        if (AdPlayResult != null)
        {
            AdPlayResult(false);
            AdPlayResult = null;
        }
    }

    /// <summary>
    /// Called when [reward ad closed].
    /// </summary>
    public void OnRewardAdClosed()
    {
        Debug.LogError("load Reward Ad");

        // 奖励视频的产品需要播放完视频关闭之后即触发观看完毕广告播放的回调，并加载下一广告的准备
        LoadRewardAd();

    }

    /// <summary>
    /// Returns seconds since the Unix epoch in UTC, fractional part included.
    /// </summary>
    static double GetSecondsByCurrentTime()
    {
        TimeSpan ts;
        DateTime d0 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime d1 = DateTime.UtcNow;
        ts = d1.Subtract(d0);
        return ts.TotalSeconds;
    }

    public void setLastShowAdTime()
    {
        lastShowAdTime = GetSecondsByCurrentTime();
    }

    public bool isComment
    {
        get
        {
            // Only the presence of the key counts; its stored value is never read.
            if (PlayerPrefs.HasKey("HaoPing"))
                return true;
            else
                return false;
        }
    }

    public void InvokeEvent(Action callBack, float delayTime)
    {
        StartCoroutine(_InvokeEvent(callBack, delayTime));
    }

    /// <summary>
    /// WaitForSeconds uses scaled game time; a null callback is skipped only after the wait.
    /// </summary>
    IEnumerator _InvokeEvent(Action callBack, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (callBack != null)
        {
            callBack();
        }

    }

}
