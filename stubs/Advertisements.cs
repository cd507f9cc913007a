// Stand-in for the two ad services the scripts call (UnityEngine.Advertisements and
// GoogleMobileAds.Api). No ad is ever served here: a video is ready, or an interstitial loaded,
// only when a test's own call makes it so. Every call is recorded in AdLog and printed.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

        /// <summary>Test side only: the next video of this placement is ready and ends with result.</summary>
        public static void makeReadyForTest(string placementId, ShowResult result) { ready[placementId] = result; }

        public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }

        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!ready.TryGetValue(placementId, out ShowResult result))
            {
                AdLog.record("video " + placementId + ": not ready");
                return;
            }
            ready.Remove(placementId);
            AdLog.record("video " + placementId + ": " + result);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }

        internal static void reset() { ready.Clear(); }
    }
}

namespace GoogleMobileAds.Api
{
    public static class AdLog
    {
        public static readonly List<string> calls = new List<string>();

        internal static void record(string call)
        {
            calls.Add(call);
            Console.WriteLine("[ad] " + call);
        }

        /// <summary>Forgets the recorded calls and any ad a test made ready.</summary>
        public static void reset()
        {
            calls.Clear();
            InterstitialAd.loadedForTest = false;
            UnityEngine.Advertisements.Advertisement.reset();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner"), SmartBanner = new AdSize("SmartBanner");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public class AdRequest
    {
        public List<string> Keywords { get; private set; } = new List<string>();
        public Gender? Gender { get; private set; }

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
            public AdRequest Build() { return request; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            AdLog.record("banner " + adSize + " at " + position);
        }

        public void LoadAd(AdRequest request) { AdLog.record("banner load " + adUnitId + " (" + string.Join(",", request.Keywords) + ")"); }
        public void Hide() { AdLog.record("banner hide"); }
        public void Destroy() { AdLog.record("banner destroy"); }
    }

    public class InterstitialAd
    {
        /// <summary>Test side only: interstitials count as loaded.</summary>
        public static bool loadedForTest;
        readonly string adUnitId;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { AdLog.record("interstitial load " + adUnitId); }
        public bool IsLoaded() { return loadedForTest; }
        public void Show() { AdLog.record("interstitial show"); }
        public void Destroy() { AdLog.record("interstitial destroy"); }
    }
}
