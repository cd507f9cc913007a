using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Takes the application id, not one of the per-ad unit ids.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize the Google mobile ads Unity plugin.
        void Initialize(string appId);
    }
}
