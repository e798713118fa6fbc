// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): there is no ad network here, so a
// banner only keeps whether it is loaded and shown.
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest {
		public readonly List<string> Keywords = new List<string>();

		public class Builder {
			readonly AdRequest request = new AdRequest();

			public Builder AddKeyword(string keyword) {
				request.Keywords.Add(keyword);
				return this;
			}

			public AdRequest Build() => request;
		}
	}

	public class BannerView {
		public bool IsLoaded { get; private set; }
		public bool IsShown { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		public void LoadAd(AdRequest request) { IsLoaded = true; }
		public void Show() { IsShown = true; }
		public void Hide() { IsShown = false; }
	}

	public class InterstitialAd { }
}
