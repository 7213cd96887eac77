using AudienceNetwork;
using UnityEngine;
using DG.Tweening;
using AudienceNetwork.Utility;

/// <summary>
/// A single Audience Network banner, 50 units high. Hiding it destroys the view and starts a new
/// load through Banner_Ctrl.
/// </summary>
public class Fb_Banner1 : MonoBehaviour {

    public static Fb_Banner1 Instance;
    
    string DebugTag = "FbBannerAd ";

    private AdView fbBanner;
    public bool isLoading = false;
    public bool isLoaded = false;

    private Banner_Ctrl bannerAd;

    void Awake()
    {
        Debug.Log("Banner fb banner1 Awake");
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start () {
        bannerAd = Banner_Ctrl.Instance;
    }


    /// <summary>
    /// Returns early while a banner is loading or already loaded. A failed load clears both flags,
    /// so the next call retries straight away.
    /// </summary>
    public void LoadAd(string AdId) {

        Debug.Log("banner fb_banner1 LoadAd");
        if (isLoading|| isLoaded)  {
            return;
        }

        Debug.Log(DebugTag +" fb banner one is loading");
        isLoading = true;
        fbBanner = new AdView(AdId, AdSize.BANNER_HEIGHT_50);

        fbBanner.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        fbBanner.AdViewDidLoad = delegate () {
            Debug.Log(DebugTag + "fb banner one ad loaded.");

            isLoaded = true;
            isLoading = false;

        };
        fbBanner.AdViewDidFailWithError = delegate (string error) {
            Debug.Log(DebugTag + "fb banner one ad failed to load with error: " + error);

            isLoaded = false;
            isLoading = false;
        };

        // Initiate a request to load an ad.
        fbBanner.LoadAd();
    }

    public void ShowAd() {
        Debug.Log(DebugTag + "fb banner one show");
        Debug.Log("banner Camera Height:"+Camera.main.pixelRect.height+ " AdUtility.height():"+AdUtility.height());
        // Places the banner's top edge its height (50) above the bottom, AdUtility.height(). The
        // log above compares that value with the camera's pixel height.
        fbBanner.Show(AdUtility.height() - 50);
    }

    public void HideAd() {

        Debug.Log(DebugTag + "fb banner one hide");
        Debug.Log("banner Camera Height:" + Camera.main.pixelRect.height + " AdUtility.height():" + AdUtility.height());

        // The view is disposed rather than hidden, so showing again needs a fresh load. The flags
        // are cleared before LoadBannerAd so that reload passes the guard.
        fbBanner.Dispose();
        isLoaded = false;
        isLoading = false;
        Banner_Ctrl.Instance.LoadBannerAd();
    }
}
