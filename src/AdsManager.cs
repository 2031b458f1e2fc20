using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Persistent singleton that keeps an interstitial loaded through the Mobile Ads plugin, shows it
/// when asked and loads the next one.
/// </summary>
public class AdsManager : MonoBehaviour {
    public static AdsManager Instance = null;

    public string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private InterstitialAd interstitial;

    void Start() {
        // Only the first instance is kept, as with GooglePlayGameServiceScript.
        if (Instance) {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Instance = this;

        RequestInterstitial();
    }

    void RequestInterstitial() {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.OnAdClosed += (sender, args) => RequestInterstitial();
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// With no ad loaded nothing is shown, and a new one is asked for.
    /// </summary>
    public void ShowInterstitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        else {
            RequestInterstitial();
        }
    }
}
