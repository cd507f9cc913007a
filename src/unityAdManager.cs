using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// Singleton that lives across scenes. It holds the AdMob banner and interstitial and plays Unity
/// Ads video.
/// </summary>
public class unityAdManager : MonoBehaviour
{
	private BannerView bannerView;
	private static unityAdManager instance;
	public InterstitialAd interstitial;
	public bool adLoaded;

	public void hideBanner()
	{
		bannerView.Hide ();
		adLoaded = false;
	}

	public static unityAdManager Instance{
		get{ return instance; }
	}	

	private void Awake()
	{
		// The first instance survives scene loads. Later copies remove only this component, and
		// their GameObject stays.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else if (instance != this) {
			Destroy (this);
			return;
		}
	}

	public void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// The previous interstitial is destroyed before it is replaced, so its resources are
		// released.
		if(this.interstitial != null)
		{
			this.interstitial.Destroy();
		}
		this.interstitial = new InterstitialAd(adUnitId);

		// Create an ad request.
		AdRequest request = new AdRequest.Builder()
			.SetGender(Gender.Male)
			.AddKeyword("game")
			.AddKeyword("fifa")
			.AddKeyword("technology")
			.AddKeyword("football")
			.AddKeyword("soccer")
			.Build();
		// Load the interstitial with the request.
		this.interstitial.LoadAd(request);
	}

	public void RequestBanner()
	{
		// adLoaded blocks a second banner until hideBanner clears the flag.
		if (!adLoaded) {
			string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

			// A banner hidden by hideBanner is destroyed before it is replaced, so its resources are
			// released.
			if (bannerView != null) {
				bannerView.Destroy ();
			}
			// Create a banner at the bottom of the screen.
			if (Screen.width > 720) {
				bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
			} else {
				bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
			}
			// Create an ad request.
			AdRequest request = new AdRequest.Builder()
				.SetGender (Gender.Male)
				.AddKeyword ("game")
				.AddKeyword ("fifa")
				.AddKeyword ("technology")
				.AddKeyword ("football")
				.AddKeyword ("soccer")
				.Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);
			adLoaded = true;
		}
	}

	public void ShowInst()
	{
		// If the "video" placement is not ready, nothing is shown.
		if (Advertisement.IsReady ("video")) {
			Advertisement.Show("video");
		}
	}

	public void ShowAd() {
		if (Advertisement.IsReady ("video")) {
			Advertisement.Show ("video");
		}
	}
}
