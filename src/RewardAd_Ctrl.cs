/*
 * Drives a prioritized list of rewarded-ad networks, where each adArr entry pairs a network key
 * with an ad unit ID. Init wires each listed network's reward, status, play-failure and close
 * events to AdMgr.Instance once, creating the admob_1 and unity wrappers on the way. LoadAd,
 * isLoaded and ShowAd dispatch on the same keys, so those two keys need Init first. LoadRewardAd
 * cycles through the list, loading one network at a time until one reports loaded, and
 * ShowRewardAd plays the first loaded entry in list order. Unknown or null keys do nothing and
 * count as not loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardAd_Ctrl
{
    /// <summary>
    /// Order is priority: ShowRewardAd and IsRewardVideoAdLoaded scan from index 0, and the load
    /// cycle starts there too. Keys must match the string cases below exactly. The list must be set
    /// before Init, LoadRewardAd or ShowRewardAd, which index it without a null check.
    /// </summary>
    public List<KeyValuePair<string, string>> adArr;
    /// <summary>
    /// Null until Init handles its key; the admob_1 and unity branches below dereference these
    /// fields directly.
    /// </summary>
    private Admob_Reward1 admob_1Ad;
    private Unity_Reward unity_Ad;
    /// <summary>
    /// Per-network guards that attach handlers only once; without them a repeated Init would
    /// subscribe AdMgr again and deliver each event twice.
    /// </summary>
    private bool Fb_1Init;
    private bool Fb_2Init;
    private bool Fb_3Init;
    private bool Fb_4Init;
    private bool Admob_1Init;
    private bool Admob_2Init;
    private bool Admob_3Init;
    /// <summary>
    /// Shared by applovin1, applovin2 and applovin3, which all use the one AppLovin_Ads instance,
    /// so only the first of them in the list attaches handlers and calls its Init.
    /// </summary>
    private bool Applovin_1Init;
    private bool Vungle_1Init;
    private bool Unity_1Init;
    private bool IronSource_Init;

    public void Init()
    {
        // Visits entries in list order; a key listed twice is harmless because of the flags.
        for (int i = 0; i < this.adArr.Count; i++)
        {
            this.Init(this.adArr[i].Key, this.adArr[i].Value);
        }
    }

    public void Init(string AdType, string AdId)
    {
        // A null key skips every comparison, and any key not matched below also does nothing.
        if (AdType != null)
        {
            if (AdType == "facebook_1")
            {
                if (!this.Fb_1Init)
                {
                    Debug.Log("RE_FB1 初始化");
                    this.Fb_1Init = true;
                    // The Facebook wrappers are singletons that get no Init call here; only their
                    // events are hooked up.
                    Fb_Reward1.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Fb_Reward1.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Fb_Reward1.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Fb_Reward1.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
            }
            else if (AdType == "facebook_2")
            {
                if (!this.Fb_2Init)
                {
                    Debug.Log("RE_FB2 初始化");
                    this.Fb_2Init = true;
                    Fb_Reward2.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Fb_Reward2.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Fb_Reward2.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Fb_Reward2.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
            }
            else if (AdType == "facebook_3")
            {
                if (!this.Fb_3Init)
                {
                    Debug.Log("RE_FB3 初始化");
                    this.Fb_3Init = true;
                    Fb_Reward3.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Fb_Reward3.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Fb_Reward3.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Fb_Reward3.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
            }
            else if (AdType == "facebook_4")
            {
                if (!this.Fb_4Init)
                {
                    Debug.Log("RE_FB4 初始化");
                    this.Fb_4Init = true;
                    Fb_Reward4.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Fb_Reward4.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Fb_Reward4.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Fb_Reward4.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
            }
            else if (AdType == "admob_1")
            {
                if (!this.Admob_1Init)
                {
                    Debug.Log("RE_ADMOB1 初始化");
                    this.Admob_1Init = true;
                    // A fresh wrapper is created and stored, then subscribed before its Init, so
                    // events raised during Init already reach AdMgr.
                    this.admob_1Ad = new Admob_Reward1();
                    this.admob_1Ad.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    this.admob_1Ad.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    this.admob_1Ad.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    this.admob_1Ad.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    this.admob_1Ad.Init();
                }
            }
            else if (AdType == "applovin1")
            {
                if (!this.Applovin_1Init)
                {
                    Debug.Log("RE_APPLOVIN1初始化");
                    this.Applovin_1Init = true;
                    AppLovin_Ads.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    AppLovin_Ads.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    AppLovin_Ads.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    AppLovin_Ads.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    AppLovin_Ads.Instance.Init();
                }
            }
            else if (AdType == "applovin2")
            {
                if (!this.Applovin_1Init)
                {
                    Debug.Log("RE_APPLOVIN2初始化");
                    this.Applovin_1Init = true;
                    AppLovin_Ads.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    AppLovin_Ads.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    AppLovin_Ads.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    AppLovin_Ads.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    AppLovin_Ads.Instance.Init();
                }
            }
            else if (AdType == "applovin3")
            {
                if (!this.Applovin_1Init)
                {
                    Debug.Log("RE_APPLOVIN3初始化");
                    this.Applovin_1Init = true;
                    AppLovin_Ads.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    AppLovin_Ads.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    AppLovin_Ads.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    AppLovin_Ads.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    AppLovin_Ads.Instance.Init();
                }
            }
            else if (AdType == "vungle")
            {
                if (!this.Vungle_1Init)
                {
                    Debug.Log("RE_VUNGLE初始化");
                    this.Vungle_1Init = true;
                    Vungle_Ads.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Vungle_Ads.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Vungle_Ads.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Vungle_Ads.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
            }
            else if (AdType == "unity")
            {
                if (!this.Unity_1Init)
                {
                    // Logs the unit ID, though Init passes none to the wrapper; the ID is used
                    // only in LoadAd and ShowAd.
                    Debug.Log("RE_UNITY初始化，id:" + AdId);
                    this.Unity_1Init = true;
                    this.unity_Ad = new Unity_Reward();
                    this.unity_Ad.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    this.unity_Ad.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    this.unity_Ad.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    this.unity_Ad.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    this.unity_Ad.Init();
                }
            }
            else if (AdType == "ironsource")
            {
                if (!this.IronSource_Init)
                {
                    Debug.Log("ironsource 初始化");
                    this.IronSource_Init = true;
                    // Unlike the other networks, IronSource is initialized before its handlers are
                    // attached.
                    IronSource_Reward.Instance.init();
                    IronSource_Reward.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    IronSource_Reward.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    IronSource_Reward.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    IronSource_Reward.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
            }
        }
    }

    /// <summary>
    /// Starts a load for one network, and completion is read later through isLoaded. The three
    /// AppLovin keys pass their own unit IDs to the same instance, and IronSource ignores AdId.
    /// </summary>
    public void LoadAd(string AdType, string AdId)
    {
        if (AdType != null)
        {
            if (AdType == "facebook_1")
            {
                Fb_Reward1.Instance.LoadAd(AdId);
            }
            else if (AdType == "facebook_2")
            {
                Fb_Reward2.Instance.LoadAd(AdId);
            }
            else if (AdType == "facebook_3")
            {
                Fb_Reward3.Instance.LoadAd(AdId);
            }
            else if (AdType == "facebook_4")
            {
                Fb_Reward4.Instance.LoadAd(AdId);
            }
            else if (AdType == "admob_1")
            {
                this.admob_1Ad.LoadAd(AdId);
            }
            else if (AdType == "applovin1")
            {
                AppLovin_Ads.Instance.LoadRewardAd(AdId);
            }
            else if (AdType == "applovin2")
            {
                AppLovin_Ads.Instance.LoadRewardAd(AdId);
            }
            else if (AdType == "applovin3")
            {
                AppLovin_Ads.Instance.LoadRewardAd(AdId);
            }
            else if (AdType == "vungle")
            {
                Vungle_Ads.Instance.LoadAd(AdId);
            }
            else if (AdType == "unity")
            {
                this.unity_Ad.LoadAd(AdId);
            }
            else if (AdType == "ironsource")
            {
                IronSource_Reward.Instance.LoadAd();
            }
        }
    }

    /// <summary>
    /// Reads each wrapper's loaded flag; AppLovin keeps a separate flag for each of its three keys.
    /// </summary>
    public bool isLoaded(string AdType)
    {
        if (AdType != null)
        {
            if (AdType == "facebook_1")
            {
                return Fb_Reward1.Instance.isLoaded;
            }
            if (AdType == "facebook_2")
            {
                return Fb_Reward2.Instance.isLoaded;
            }
            if (AdType == "facebook_3")
            {
                return Fb_Reward3.Instance.isLoaded;
            }
            if (AdType == "facebook_4")
            {
                return Fb_Reward4.Instance.isLoaded;
            }
            if (AdType == "admob_1")
            {
                Debug.Log(this.admob_1Ad.isLoaded);
                return this.admob_1Ad.isLoaded;
            }
            if (AdType == "applovin1")
            {
                return AppLovin_Ads.Instance.IsRewardLoaded1;
            }
            if (AdType == "applovin2")
            {
                return AppLovin_Ads.Instance.IsRewardLoaded2;
            }
            if (AdType == "applovin3")
            {
                return AppLovin_Ads.Instance.IsRewardLoaded3;
            }
            if (AdType == "vungle")
            {
                return Vungle_Ads.Instance.isRewardLoaded;
            }
            if (AdType == "unity")
            {
                return this.unity_Ad.isLoaded;
            }
            if (AdType == "ironsource")
            {
                return IronSource_Reward.Instance.isLoaded;
            }
        }
        // As a result, an entry with an unknown key is never picked by ShowRewardAd and never ends
        // the load cycle.
        return false;
    }

    /// <summary>
    /// Only the AppLovin, Vungle and unity branches use AdId; the others show whatever their
    /// wrapper has loaded.
    /// </summary>
    public void ShowAd(string AdType, string AdId)
    {
        if (AdType != null)
        {
            if (AdType == "facebook_1")
            {
                Fb_Reward1.Instance.ShowAd();
            }
            else if (AdType == "facebook_2")
            {
                Fb_Reward2.Instance.ShowAd();
            }
            else if (AdType == "facebook_3")
            {
                Fb_Reward3.Instance.ShowAd();
            }
            else if (AdType == "facebook_4")
            {
                Fb_Reward4.Instance.ShowAd();
            }
            else if (AdType == "admob_1")
            {
                this.admob_1Ad.ShowAd();
            }
            else if (AdType == "applovin1")
            {
                AppLovin_Ads.Instance.ShowRewardAd(AdId);
            }
            else if (AdType == "applovin2")
            {
                AppLovin_Ads.Instance.ShowRewardAd(AdId);
            }
            else if (AdType == "applovin3")
            {
                AppLovin_Ads.Instance.ShowRewardAd(AdId);
            }
            else if (AdType == "vungle")
            {
                Vungle_Ads.Instance.ShowAd(AdId);
            }
            else if (AdType == "unity")
            {
                this.unity_Ad.ShowAd(AdId);
            }
            else if (AdType == "ironsource")
            {
                IronSource_Reward.Instance.ShowAd();
            }
        }
    }

    public void LoadRewardAd()
    {
        // RewardAd_Ctrl is not a MonoBehaviour, so the coroutine is hosted on AdMgr.Instance; each
        // call starts a separate cycle.
        AdMgr.Instance.StartCoroutine(this.AdsTimeOut());
    }

    public void ShowRewardAd()
    {
        // Picks the first loaded entry in list order; if none is loaded, nothing is shown and no
        // time is recorded.
        for (int i = 0; i < this.adArr.Count; i++)
        {
            Debug.Log(this.adArr[i].Key + this.isLoaded(this.adArr[i].Key));
            if (this.isLoaded(this.adArr[i].Key))
            {
                Debug.Log(this.adArr[i].Key + this.isLoaded(this.adArr[i].Key));
                // The time is recorded before ShowAd, so it is set even if the network then fails
                // to play.
                AdMgr.Instance.setLastShowAdTime();
                this.ShowAd(this.adArr[i].Key, this.adArr[i].Value);
                break;
            }
        }
    }

    /// <summary>
    /// Round-robin loader: each pass loads one entry, waits five seconds and stops as soon as that
    /// same entry reports loaded. Otherwise it moves on and wraps around, running until something
    /// loads. With three entries the order is 0, 1, 2, 0, 1 and so on. An empty list ends at once.
    /// </summary>
    private IEnumerator AdsTimeOut()
    {
        Debug.Log("Reward Ads 循环加载");
        int i = 0;
        while (i < this.adArr.Count)
        {
            Debug.Log("Reward Ads:" + this.adArr[i].Key + " value:" + this.adArr[i].Value);
            this.LoadAd(this.adArr[i].Key, this.adArr[i].Value);
            yield return new WaitForSeconds(5f);
            // Only the entry just requested is checked, so a network that finishes after its five
            // seconds is noticed only when the cycle comes back to it and loads it again.
            if (this.isLoaded(this.adArr[i].Key))
            {
                Debug.Log("Reward Ads yield break");
                break;
            }
            // At the last index, i becomes -1 so that the increment brings it back to 0.
            if (i == this.adArr.Count - 1) i = -1;
            i++;
        }
    }

    public bool IsRewardVideoAdLoaded()
    {
        // Unlike the other list methods, this one tolerates a null adArr and answers false.
        if (this.adArr != null)
        {
            for (int i = 0; i < this.adArr.Count; i++)
            {
                if (this.isLoaded(this.adArr[i].Key))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
