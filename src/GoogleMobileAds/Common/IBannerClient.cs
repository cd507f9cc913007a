using System;
using System.Linq;

using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform client behind a banner view. The overload used decides placement: an AdPosition
    /// anchor or x, y coordinates. LoadAd returns nothing, so outcomes are reported through
    /// OnAdLoaded or OnAdFailedToLoad.
    /// </summary>
    public interface IBannerClient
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

        // Creates a BannerView object.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a BannerView object at a custom position.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads a new banner ad.
        void LoadAd(AdRequest request);

        // Displays the BannerView by adding it to the view hierarchy with the status
        // of visible.
        void ShowBannerView();

        // Hides the BannerView from view.
        void HideBannerView();

        // Removes the banner from the view hierarchy and releases underlying resources.
        void DestroyBannerView();
    }
}
