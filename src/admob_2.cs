using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class admob_2
{
    // ADMOB 广告
    #if UNITY_ANDROID
    private InterstitialAd admobInter;
    #endif
    public bool isLoading = false;
    public bool isLoaded = false;

    InterAd_Ctrl interAd;

    string DebugTag = "InterAd ";
    /// <summary>
    /// 加载广告
    /// </summary>
    /// <param name="AdId">Ad identifier.</param>
    public void LoadAd(string AdId)
    {
        if (isLoading || isLoaded)
        {
            return;
        }
        interAd = InterAd_Ctrl.Instance;

        Debug.Log(DebugTag+"admob_2 one is loading");
        isLoading = true;

#if UNITY_ANDROID
        if (admobInter != null)
        {
            admobInter.Destroy();
        }
        admobInter = new InterstitialAd(AdId);
        admobInter.OnAdLoaded += InterstitialOnAdLoadedOne;
        admobInter.OnAdClosed += InterstitialOnAdCloseOne;
        admobInter.OnAdFailedToLoad += InterstitialOnAdFailedToLoadOne;
        Debug.Log(DebugTag+"admob_2 one Load");
        AdRequest admobrequest = new AdRequest.Builder().Build();
        admobInter.LoadAd(admobrequest);
#else
        Debug.LogError("The admobInter is null");
#endif
    }
    void InterstitialOnAdFailedToLoadOne(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag+"admob_2 ad failed : "+ adFailedToLoadEventArgs.Message);
    }

    void InterstitialOnAdLoadedOne(object sender, EventArgs eventArgs)
    {
        isLoaded = true;
        isLoading = false;
        Debug.Log(DebugTag+"admob_2 loaded success");
    }

    void InterstitialOnAdCloseOne(object sender, EventArgs eventArgs)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag+"admob_2 closed");
        // 插屏广告的用完关闭之后需要加载下一广告的准备工作
        interAd.LoadInterAd();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag+"admob_2 show");
        #if UNITY_ANDROID
        admobInter.Show();
        #endif
    }
}
