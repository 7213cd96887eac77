using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardAd_Ctrl
{
    public List<KeyValuePair<string, string>> adArr;
    private Admob_Reward1 admob_1Ad;
    private Unity_Reward unity_Ad;
    private bool Fb_1Init;
    private bool Fb_2Init;
    private bool Fb_3Init;
    private bool Fb_4Init;
    private bool Admob_1Init;
    private bool Admob_2Init;
    private bool Admob_3Init;
    private bool Applovin_1Init;
    private bool Vungle_1Init;
    private bool Unity_1Init;
    private bool IronSource_Init;

    public void Init()
    {
        for (int i = 0; i < this.adArr.Count; i++)
        {
            this.Init(this.adArr[i].Key, this.adArr[i].Value);
        }
    }

    public void Init(string AdType, string AdId)
    {
        string str = AdType;
        if (str != null)
        {
            if (str == "facebook_1")
            {
                bool fb_1Init = this.Fb_1Init;
                if (!fb_1Init)
                {
                    Debug.Log("RE_FB1 初始化");
                    this.Fb_1Init = true;
                    Fb_Reward1.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Fb_Reward1.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Fb_Reward1.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Fb_Reward1.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                }
            }
            else if (str == "facebook_2")
            {
                bool fb_2Init = this.Fb_2Init;
                if (!fb_2Init)
                {
                    Debug.Log("RE_FB2 初始化");
                    this.Fb_2Init = true;
                    Fb_Reward2.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Fb_Reward2.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Fb_Reward2.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Fb_Reward2.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                }
            }
            else if (str == "facebook_3")
            {
                bool fb_3Init = this.Fb_3Init;
                if (!fb_3Init)
                {
                    Debug.Log("RE_FB3 初始化");
                    this.Fb_3Init = true;
                    Fb_Reward3.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Fb_Reward3.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Fb_Reward3.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Fb_Reward3.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                }
            }
            else if (str == "facebook_4")
            {
                bool fb_4Init = this.Fb_4Init;
                if (!fb_4Init)
                {
                    Debug.Log("RE_FB4 初始化");
                    this.Fb_4Init = true;
                    Fb_Reward4.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Fb_Reward4.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Fb_Reward4.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Fb_Reward4.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                }
            }
            else if (str == "admob_1")
            {
                bool admob_1Init = this.Admob_1Init;
                if (!admob_1Init)
                {
                    Debug.Log("RE_ADMOB1 初始化");
                    this.Admob_1Init = true;
                    this.admob_1Ad = new Admob_Reward1();
                    this.admob_1Ad.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    this.admob_1Ad.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    this.admob_1Ad.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    this.admob_1Ad.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                    this.admob_1Ad.Init();
                }
            }
            else if (str == "applovin1")
            {
                bool applovin_1Init = this.Applovin_1Init;
                if (!applovin_1Init)
                {
                    Debug.Log("RE_APPLOVIN1初始化");
                    this.Applovin_1Init = true;
                    Applpvin_Ads.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Applpvin_Ads.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Applpvin_Ads.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Applpvin_Ads.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                    Applpvin_Ads.Instance.Init();
                }
            }
            else if (str == "applovin2")
            {
                bool applovin_1Init = this.Applovin_1Init;
                if (!applovin_1Init)
                {
                    Debug.Log("RE_APPLOVIN2初始化");
                    this.Applovin_1Init = true;
                    Applpvin_Ads.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Applpvin_Ads.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Applpvin_Ads.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Applpvin_Ads.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                    Applpvin_Ads.Instance.Init();
                }
            }
            else if (str == "applovin3")
            {
                bool applovin_1Init = this.Applovin_1Init;
                if (!applovin_1Init)
                {
                    Debug.Log("RE_APPLOVIN3初始化");
                    this.Applovin_1Init = true;
                    Applpvin_Ads.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Applpvin_Ads.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Applpvin_Ads.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Applpvin_Ads.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                    Applpvin_Ads.Instance.Init();
                }
            }
            else if (str == "vungle")
            {
                bool vungle_1Init = this.Vungle_1Init;
                if (!vungle_1Init)
                {
                    Debug.Log("RE_VUNGLE初始化");
                    this.Vungle_1Init = true;
                    Vungle_Ads.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    Vungle_Ads.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    Vungle_Ads.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    Vungle_Ads.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                }
            }
            else if (str == "unity")
            {
                bool unity_1Init = this.Unity_1Init;
                if (!unity_1Init)
                {
                    Debug.Log("RE_UNITY初始化，id:" + AdId);
                    this.Unity_1Init = true;
                    this.unity_Ad = new Unity_Reward();
                    this.unity_Ad.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    this.unity_Ad.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    this.unity_Ad.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    this.unity_Ad.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                    this.unity_Ad.Init();
                }
            }
            else if (str == "ironsource")
            {
                bool ironSource_Init = this.IronSource_Init;
                if (!ironSource_Init)
                {
                    Debug.Log("ironsource 初始化");
                    this.IronSource_Init = true;
                    IronSource_Reward.Instance.init();
                    IronSource_Reward.Instance.OnRewardedAd += new Action(AdMgr.Instance.OnRewardedAd);
                    IronSource_Reward.Instance.OnRewardAdStatusChange += new Action(AdMgr.Instance.OnRewardAdStatusChange);
                    IronSource_Reward.Instance.OnRewardPlayFailed += new Action(AdMgr.Instance.OnRewardPlayFailed);
                    IronSource_Reward.Instance.OnRewardAdClosed += new Action(AdMgr.Instance.OnRewardAdClosed);
                }
            }
        }
    }

    public void LoadAd(string AdType, string AdId)
    {
        string str = AdType;
        if (str != null)
        {
            if (str == "facebook_1")
            {
                Fb_Reward1.Instance.LoadAd(AdId);
            }
            else if (str == "facebook_2")
            {
                Fb_Reward2.Instance.LoadAd(AdId);
            }
            else if (str == "facebook_3")
            {
                Fb_Reward3.Instance.LoadAd(AdId);
            }
            else if (str == "facebook_4")
            {
                Fb_Reward4.Instance.LoadAd(AdId);
            }
            else if (str == "admob_1")
            {
                this.admob_1Ad.LoadAd(AdId);
            }
            else if (str == "applovin1")
            {
                Applpvin_Ads.Instance.LoadRewardAd(AdId);
            }
            else if (str == "applovin2")
            {
                Applpvin_Ads.Instance.LoadRewardAd(AdId);
            }
            else if (str == "applovin3")
            {
                Applpvin_Ads.Instance.LoadRewardAd(AdId);
            }
            else if (str == "vungle")
            {
                Vungle_Ads.Instance.LoadAd(AdId);
            }
            else if (str == "unity")
            {
                this.unity_Ad.LoadAd(AdId);
            }
            else if (str == "ironsource")
            {
                IronSource_Reward.Instance.LoadAd();
            }
        }
    }

    public bool isLoaded(string AdType)
    {
        string str = AdType;
        if (str != null)
        {
            if (str == "facebook_1")
            {
                return Fb_Reward1.Instance.isLoaded;
            }
            if (str == "facebook_2")
            {
                return Fb_Reward2.Instance.isLoaded;
            }
            if (str == "facebook_3")
            {
                bool isLoaded = Fb_Reward3.Instance.isLoaded;
                return isLoaded;
            }
            if (str == "facebook_4")
            {
                return Fb_Reward4.Instance.isLoaded;
            }
            if (str == "admob_1")
            {
                Debug.Log(this.admob_1Ad.isLoaded);
                return this.admob_1Ad.isLoaded;
            }
            if (str == "applovin1")
            {
                return Applpvin_Ads.Instance.IsRewardLoaded1;
            }
            if (str == "applovin2")
            {
                return Applpvin_Ads.Instance.IsRewardLoaded2;
            }
            if (str == "applovin3")
            {
                return Applpvin_Ads.Instance.IsRewardLoaded3;
            }
            if (str == "vungle")
            {
                return Vungle_Ads.Instance.isRewardLoaded;
            }
            if (str == "unity")
            {
                return this.unity_Ad.isLoaded;
            }
            if (str == "ironsource")
            {
                return IronSource_Reward.Instance.isLoaded;
            }
        }
        return false;
    }

    public void ShowAd(string AdType, string AdId)
    {
        string str = AdType;
        if (str != null)
        {
            if (str == "facebook_1")
            {
                Fb_Reward1.Instance.ShowAd();
            }
            else if (str == "facebook_2")
            {
                Fb_Reward2.Instance.ShowAd();
            }
            else if (str == "facebook_3")
            {
                Fb_Reward3.Instance.ShowAd();
            }
            else if (str == "facebook_4")
            {
                Fb_Reward4.Instance.ShowAd();
            }
            else if (str == "admob_1")
            {
                this.admob_1Ad.ShowAd();
            }
            else if (str == "applovin1")
            {
                Applpvin_Ads.Instance.ShowRewardAd(AdId);
            }
            else if (str == "applovin2")
            {
                Applpvin_Ads.Instance.ShowRewardAd(AdId);
            }
            else if (str == "applovin3")
            {
                Applpvin_Ads.Instance.ShowRewardAd(AdId);
            }
            else if (str == "vungle")
            {
                Vungle_Ads.Instance.ShowAd(AdId);
            }
            else if (str == "unity")
            {
                this.unity_Ad.ShowAd(AdId);
            }
            else if (str == "ironsource")
            {
                IronSource_Reward.Instance.ShowAd();
            }
        }
    }

    public void LoadRewardAd()
    {
        AdMgr.Instance.StartCoroutine(this.AdsTimeOut());
    }

    public void ShowRewardAd()
    {
        for (int i = 0; i < this.adArr.Count; i++)
        {
            Debug.Log(this.adArr[i].Key + this.isLoaded(this.adArr[i].Key));
            bool flag = this.isLoaded(this.adArr[i].Key);
            if (flag)
            {
                Debug.Log(this.adArr[i].Key + this.isLoaded(this.adArr[i].Key));
                AdMgr.Instance.setLastShowAdTime();
                this.ShowAd(this.adArr[i].Key, this.adArr[i].Value);
                break;
            }
        }
    }

    private IEnumerator AdsTimeOut()
    {
        Debug.Log("Reward Ads 循环加载");
        int i = 0;
        while (i < this.adArr.Count)
        {
            Debug.Log("Reward Ads:" + this.adArr[i].Key + " value:" + this.adArr[i].Value);
            this.LoadAd(this.adArr[i].Key, this.adArr[i].Value);
            yield return new WaitForSeconds(5f);
            bool flag = this.isLoaded(this.adArr[i].Key);
            if (flag)
            {
                Debug.Log("Reward Ads yield break");
                break;
            }
            if (i == this.adArr.Count - 1) i = -1;
            i++;
        }
    }

    public bool IsRewardVideoAdLoaded()
    {
        bool flag = this.adArr != null;
        if (flag)
        {
            for (int i = 0; i < this.adArr.Count; i++)
            {
                bool flag2 = this.isLoaded(this.adArr[i].Key);
                if (flag2)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
