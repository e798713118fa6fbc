/*
 * Sets up two ad networks at start: Unity Ads for full-screen ads, and an AdMob smart banner
 * docked to the bottom that callers show or hide. InterstitialAdAllowed is a call counter that
 * callers can use to throttle full-screen ads, and ShowInterstitialAd plays one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdsController : MonoBehaviour
{
	public int InterstitialRepeat = 4;
	private const string googleBannerUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
	private const string unityAdId = "YOUR_UNITY_ADS_GAME_ID";
	BannerView bottomBanner;
	InterstitialAd interstitialAd;
	int interstitialLockCounter;

	void Start() {
		Debug.Log("Advertisement.isSupported: " + Advertisement.isSupported);
		// Unity Ads is initialized only on supported platforms, but the banner is requested either
		// way.
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(unityAdId, false);
		} else {
			Debug.Log("Platform not supported");
		}

		RequestAd();
	}

	// Returns an ad request with custom ad targeting.
	private AdRequest CreateAdRequest() {
		return new AdRequest.Builder()
			.AddKeyword("unity")
			.AddKeyword("game")
			.Build();
	}

	void RequestAd() {
		bottomBanner = new BannerView(googleBannerUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		bottomBanner.LoadAd(CreateAdRequest());
	}

	/// <summary>
	/// bottomBanner is created in Start, so Show and Hide work only after Start has run.
	/// </summary>
	public void ShowBottomBanner () {
		bottomBanner.Show();
	}

	public void HideBottomBanner () {
		bottomBanner.Hide();
	}

	/// <summary>
	/// Counts every call and returns true on each InterstitialRepeat-th one; with 4, calls 4, 8 and
	/// 12 return true.
	/// </summary>
	public bool InterstitialAdAllowed() {
		interstitialLockCounter++;
		Debug.LogWarning(interstitialLockCounter);
		return interstitialLockCounter % InterstitialRepeat == 0;
	}

	public void ShowInterstitialAd() {

		ShowOptions options = new ShowOptions();
		// The game pauses while the ad is on screen, and the result is only logged.
		options.pause = true;
		options.resultCallback = result => {
			Debug.Log(result.ToString());
		};

		Advertisement.Show(null, options);
	}
}
