// Stand-in for the Google Mobile Ads (AdMob) SDK: banner, interstitial and rewarded video, filled after ~2 s of game time.
using System;
using StandIn;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// AdMob's Reward carries Type and Amount; this one has no fields.
    /// </summary>
    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly string id;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; Debug.Log("[AdMob] banner " + id + " at " + position); }

        public void LoadAd(AdRequest request) => AdFill.Load("admob", "[AdMob]", "banner " + id, id,
            () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
            e => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = e }));

        /// <summary>
        /// Only logs; the real BannerView puts the loaded banner on screen, and this class never
        /// raises OnAdOpening, OnAdClosed or OnAdLeavingApplication.
        /// </summary>
        public void Show() => Debug.Log("[AdMob] show banner " + id + (loaded ? "" : " (not loaded)"));
        public void Hide() => Debug.Log("[AdMob] hide banner " + id);
        public void Destroy() { loaded = false; Debug.Log("[AdMob] destroy banner " + id); }
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { id = adUnitId; }

        public void LoadAd(AdRequest request) => AdFill.Load("admob", "[AdMob]", "interstitial " + id, id,
            () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
            e => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = e }));

        public void Show()
        {
            Debug.Log("[AdMob] show interstitial " + id + (loaded ? "" : " (not loaded)"));
            if (!loaded) return;
            loaded = false;
            // The close comes at once with no ad on screen; AdMob raises OnAdClosed only after the
            // user dismisses the full-screen ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; Debug.Log("[AdMob] destroy interstitial " + id); }
    }

    public class RewardBasedVideoAd
    {
        string id;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId)
        {
            id = adUnitId;
            AdFill.Load("admob", "[AdMob]", "rewarded " + id, id,
                () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
                e => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = e }));
        }

        // Reward (unless skipped), then close: the wrapper reads the reward flag in its close handler.
        public void Show()
        {
            Debug.Log("[AdMob] show rewarded " + id + (!loaded ? " (not loaded)" : AdFill.Skip ? " (skipped)" : ""));
            if (!loaded) return;
            loaded = false;
            if (!AdFill.Skip) OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
