using System;
using System.Linq;

using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform client behind a native express ad view, with the same shape as the banner client.
    /// The overload used decides placement: an AdPosition anchor or x, y coordinates. LoadAd
    /// returns nothing, so results come only through OnAdLoaded or OnAdFailedToLoad, and the later
    /// events report display, closing and leaving the app.
    /// </summary>
    public interface INativeExpressAdClient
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

        // Creates a NativeExpressAdView object.
        void CreateNativeExpressAdView(string adUnitId,
                                       AdSize adSize,
                                       AdPosition position);

        // Creates a NativeExpressAdView object at a custom position.
        void CreateNativeExpressAdView(string adUnitId,
                                       AdSize adSize,
                                       int x,
                                       int y);

        // Loads a new native express ad view.
        void LoadAd(AdRequest request);

        // Displays the NativeExpressAdView by adding it to the view hierarchy with the status
        // of visible.
        void ShowNativeExpressAdView();

        // Hides the NativeExpressAdView from view.
        void HideNativeExpressAdView();

        // Destroys the NativeExpressAdView.
        void DestroyNativeExpressAdView();
    }
}
