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

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = AdNetwork.fill;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            AdNetwork.shown.Add(adUnitId);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        string adUnitId;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = AdNetwork.fill;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            AdNetwork.shown.Add(adUnitId);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
