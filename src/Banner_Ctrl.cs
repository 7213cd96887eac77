/*
 * Chooses among banner networks in the order of adArr, whose keys name the network ("facebook_1"
 * or "admob_1") and whose values are ad unit ids. LoadBannerAd runs a coroutine on AdMgr that
 * requests each entry in turn until one reports loaded. ShowBannerAd and HideBannerAd then act on
 * the first loaded entry. adArr must be set before LoadBannerAd runs, and unknown keys are ignored
 * and never count as loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Banner_Ctrl
{
    /// <summary>
    /// Set by outside code. The list order is the priority order.
    /// </summary>
    public List<KeyValuePair<string, string>> adArr;
    private static Banner_Ctrl instance;
    /// <summary>
    /// Only Init reads or sets this flag, and it just guards the log line.
    /// </summary>
    private bool BannerAd_1init;

    private Banner_Ctrl() { }

    public static Banner_Ctrl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Banner_Ctrl();
            }
            return instance;
        }
    }

    public void Init()
    {
        if (!BannerAd_1init)
        {
            Debug.Log("banner初始化");
            BannerAd_1init = true;
        }
    }

    public void LoadBanAd(string AdType, string AdId)
    {
        Debug.Log("banner LoadBanAd");
        switch (AdType)
        {
            case "facebook_1":
                Debug.Log("banner facebook_1");
                Fb_Banner1.Instance.LoadAd(AdId);
                break;
            case "admob_1":
                Admob_Banner1.Instance.LoadBanner(AdId);
                break;
            default:
                break;
        }
    }

    public bool isLoaded(string AdType)
    {
        switch (AdType)
        {
            case "facebook_1":
                if (Fb_Banner1.Instance.isLoaded)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case "admob_1":
                if (Admob_Banner1.Instance.isLoaded)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            default:
                return false;
        }
    }
    public void ShowAd(string AdType)
    {
        switch (AdType)
        {
            case "facebook_1":
                Fb_Banner1.Instance.ShowAd();
                break;
            case "admob_1":
                Admob_Banner1.Instance.ShowAd();
                break;
            default:
                break;
        }
    }

    public void HideAd(string AdType)
    {
        switch (AdType)
        {
            case "facebook_1":
                Fb_Banner1.Instance.HideAd();
                break;
            case "admob_1":
                Admob_Banner1.Instance.HideAd();
                break;
            default:
                break;
        }
    }

    public void LoadBannerAd()
    {
        AdMgr.Instance.StartCoroutine(AdsTimeOut());
    }
    public void ShowBannerAd()
    {
        if (adArr != null)
        {
            for (int i = 0; i < adArr.Count; i++)
            {
                // Only the first loaded entry is shown, so a lower entry stays hidden while one
                // above it is loaded.
                if (isLoaded(adArr[i].Key))
                {
                    ShowAd(adArr[i].Key);
                    break;
                }
            }

        }
    }
    public void HideBannerAd()
    {
        if (adArr != null)
        {
            for (int i = 0; i < adArr.Count; i++)
            {
                // Stops at the first loaded entry, the same way ShowBannerAd picks one.
                if (isLoaded(adArr[i].Key))
                {
                    HideAd(adArr[i].Key);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns right away when adArr is null or empty.
    /// </summary>
    IEnumerator AdsTimeOut()
    {
        Debug.Log("Banner Ads 循环加载&广告数量：" + (adArr != null ? adArr.Count : 0));
        if (adArr != null)
        {
            for (int i = 0; i < adArr.Count; i++)
            {
                Debug.Log("Banners i:" + i + " key:" + adArr[i].Key + " value:" + adArr[i].Value);
                LoadBanAd(adArr[i].Key, adArr[i].Value);
                // Each network gets 30 seconds before its load state is checked.
                yield return new WaitForSeconds(30);
                if (isLoaded(adArr[i].Key))
                {
                    Debug.Log("Banner Ads yield break");
                    yield break;
                }
                // Setting i to -1 makes the loop's i++ restart at 0. With two entries it loads 0,
                // 1, 0, 1… every 30 seconds, with no limit, until one is loaded at its check.
                if (i == adArr.Count - 1)
                {
                    Debug.Log("Banner i:" + i + " i = -1");
                    i = -1;
                }
            }
        }
    }
}
