using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class Admob_Banner1 : MonoBehaviour {
    public static Admob_Banner1 Instance = null;
    void Awake()
    {
        Debug.Log("Banner admob banner1 Awake");
        if (Instance == null)
        {
            Instance = this;
        }
    }
	void Start () {
        bannerAd = Banner_Ctrl.Instance;

	}
    #if UNITY_ANDROID
    private BannerView bannerView;
    #endif

    public bool isLoading = false;
    public bool isLoaded = false;

    Banner_Ctrl bannerAd;

    string DebugTag = "Admob BannerAd ";
    /// <summary>
    /// 加载广告
    /// </summary>
    /// <param name="AdId">Ad identifier.</param>
    public void LoadBanner(string AdId)
    {
        Debug.Log("banner admob_banner1 LoadAd");
        if (isLoading || isLoaded)
        {
            return;
        }

        Debug.Log(DebugTag+" admob banner one is loading");
        isLoading = true;

        #if UNITY_ANDROID
        Debug.Log("Banner AdPosition.Bottom:" + AdPosition.Bottom);
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(AdId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        AdRequest admobrequest = new AdRequest.Builder().Build();
        bannerView.LoadAd(admobrequest);
        #else
        Debug.LogError("The admobInter is null");
        #endif
    }

    /// <summary>
    /// Show the Ad.
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag+" show");
        #if UNITY_ANDROID
        bannerView.Show();
        #endif
    }

    /// <summary>
    /// Hide the Ad.
    /// </summary>
    public void HideAd()
    {
        Debug.Log(DebugTag+" hide");
        #if UNITY_ANDROID
        bannerView.Hide();
        #endif
    }

    #if UNITY_ANDROID
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        isLoaded = true;
        isLoading = false;
        Debug.Log(DebugTag + " HandleAdLoaded event received");
        // 暂时不予处理，播放时直接检测是否有广告加载
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + " HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log(DebugTag + " HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log (DebugTag + " HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log (DebugTag + " HandleAdLeavingApplication event received");
    }
    #endif

}
