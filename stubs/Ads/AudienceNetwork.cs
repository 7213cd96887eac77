// Stand-in for Facebook's Audience Network SDK: banner, interstitial and rewarded video, filled after ~2 s of game time.
using System;
using StandIn;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    // Base of the three ad kinds: placement id, the listener object and the loaded state.
    public abstract class FbAd
    {
        protected readonly string id;
        protected bool loaded;
        protected FbAd(string placementId) { id = placementId; }
        public void Register(GameObject gameObject) => Debug.Log("[Audience] register " + id + " on " + gameObject.name);
        protected void Load(string kind, Action loaded, Action<string> failed) =>
            AdFill.Load("facebook", "[Audience]", kind + " " + id, id, () => { this.loaded = true; loaded?.Invoke(); }, e => failed?.Invoke(e));
        // Logs the show; true when a loaded ad is played (and so used up).
        protected bool Play(string kind, bool skip = false)
        {
            Debug.Log("[Audience] show " + kind + " " + id + (!loaded ? " (not loaded)" : skip ? " (skipped)" : ""));
            if (!loaded) return false;
            loaded = false;
            return true;
        }
        public void Dispose() { loaded = false; Debug.Log("[Audience] dispose " + id); }
    }

    public class AdView : FbAd
    {
        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public AdView(string placementId, AdSize size) : base(placementId) { }
        public void LoadAd() => Load("banner", () => AdViewDidLoad?.Invoke(), AdViewDidFailWithError);
        public void Show(double y) => Debug.Log("[Audience] show banner " + id + " at y " + y + (loaded ? "" : " (not loaded)"));
    }

    public class InterstitialAd : FbAd
    {
        public Action InterstitialAdDidLoad, InterstitialAdDidClose;
        public Action<string> InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) : base(placementId) { }
        public void LoadAd() => Load("interstitial", () => InterstitialAdDidLoad?.Invoke(), InterstitialAdDidFailWithError);
        public void Show() { if (Play("interstitial")) InterstitialAdDidClose?.Invoke(); }
    }

    public class RewardedVideoAd : FbAd
    {
        public Action RewardedVideoAdDidLoad, RewardedVideoAdDidClose, RewardedVideoAdComplete;
        public Action<string> RewardedVideoAdDidFailWithError;
        public RewardedVideoAd(string placementId) : base(placementId) { }
        public void LoadAd() => Load("rewarded", () => RewardedVideoAdDidLoad?.Invoke(), RewardedVideoAdDidFailWithError);

        // Complete (unless skipped), then close, as the callers' comments describe.
        public void Show()
        {
            if (!Play("rewarded", AdFill.Skip)) return;
            if (!AdFill.Skip) RewardedVideoAdComplete?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
        }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        // The device's height in pixels.
        public static double height() => Screen.height;
    }
}
