// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): a load makes the ad loaded and
// raises OnAdLoaded on the next frame; Show raises OnAdOpening. Each ad unit loaded and shown is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }

    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("[ads] initialized " + appId); }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    /// <summary>What every kind of ad does here.</summary>
    public abstract class Ad
    {
        protected string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;

        protected void Load(string unit)
        {
            adUnitId = unit;
            Debug.Log("[ads] loaded " + unit);
            Engine.Later(Loaded);
        }

        protected void Loaded()
        {
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[ads] shown " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(adUnitId); }
    }

    public class RewardBasedVideoAd : Ad
    {
        static RewardBasedVideoAd instance;
        int generation = Engine.Generation;
        public static RewardBasedVideoAd Instance
        {
            get { return instance != null && instance.generation == Engine.Generation ? instance : (instance = new RewardBasedVideoAd()); }
        }
        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }
    }

    /// <summary>A banner is loaded at once and shows itself.</summary>
    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            Debug.Log("[ads] loaded " + adUnitId);
            Loaded();
            Show();
        }
    }
}
