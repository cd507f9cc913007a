using System;
using System.Linq;

using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// LoadAd returns nothing and reports through OnAdLoaded or OnAdFailedToLoad. IsLoaded lets
    /// callers check readiness before ShowInterstitial. Each client covers one interstitial,
    /// created by CreateInterstitialAd with its ad unit id.
    /// </summary>
    public interface IInterstitialClient
    {
        // Ad event fired when the ad is loaded and ready for display.
        event EventHandler<EventArgs> OnAdLoaded;

        // Ad event fired when the ad is failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when the ad is displayed.
        event EventHandler<EventArgs> OnAdOpening;

        // Ad event fired when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Ad event fired when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a Interstitial Ad.
        void CreateInterstitialAd(string adUnitId);

        // requests a new interstitial ad.
        void LoadAd(AdRequest request);

        // Returns true if an ad has loaded and is ready for display.
        bool IsLoaded();

        // Presents the interstitial ad to the user.
        void ShowInterstitial();

        // Removes the interstitial from the view hierarchy and releases underlying resources.
        void DestroyInterstitial();
    }
}
