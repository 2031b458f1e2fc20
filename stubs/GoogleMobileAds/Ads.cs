// Stand-in for the Google Mobile Ads plugin: no ad network is reached. An interstitial or a
// rewarded video loads on request when AdNetwork.fill is on (as a device with a network gets an
// ad) and does not load when it is off; Show plays it at once: a rewarded video raises its reward
// and then its close. After a show the ad is not loaded until it is requested again.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// <summary>The stand-in's network: the fill setting, and the ad units shown, in order.</summary>
    public static class AdNetwork
    {
        public static bool fill = true;
        public static readonly List<string> shown = new List<string>();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>Empty shells: named only in signatures in src/.</summary>
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    /// <summary>What both kinds of ad share: loading on request, and playing once when shown.</summary>
    public abstract class FullScreenAd
    {
        protected string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load() => loaded = AdNetwork.fill;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            AdNetwork.shown.Add(adUnitId);
            Played();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Played() { }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Load();
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        /// <summary>Watched to its end: the reward comes before the close.</summary>
        protected override void Played() => OnAdRewarded?.Invoke(this, new Reward());
    }
}
