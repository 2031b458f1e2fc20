using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Keeps a rewarded video loaded through the Mobile Ads plugin. isWatched turns true once a video
/// has been watched to its end; PropulsionPad then gives the life back.
/// </summary>
public class AdmobReward : MonoBehaviour {
    public static bool isWatched;

    public string rewardedAdUnitId = "YOUR_REWARDED_AD_UNIT_ID";

    private RewardBasedVideoAd rewardBasedVideo;

    void Awake() {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewarded;
        rewardBasedVideo.OnAdClosed += HandleClosed;
        RequestRewardedVideo();
    }

    // The plugin's video outlives the scene, so a destroyed component must stop listening.
    void OnDestroy() {
        rewardBasedVideo.OnAdRewarded -= HandleRewarded;
        rewardBasedVideo.OnAdClosed -= HandleClosed;
    }

    void RequestRewardedVideo() {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedAdUnitId);
    }

    public bool isLoaded() {
        return rewardBasedVideo.IsLoaded();
    }

    public void WatchVideo() {
        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
        }
    }

    void HandleRewarded(object sender, Reward reward) {
        isWatched = true;
    }

    // The next video is loaded as soon as one closes.
    void HandleClosed(object sender, EventArgs args) {
        RequestRewardedVideo();
    }
}
