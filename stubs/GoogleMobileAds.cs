// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad service here; each request is printed.
using System;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Bottom }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) => Console.WriteLine("banner " + adUnitId + " loaded");
		public void Show() => Console.WriteLine("banner " + adUnitId + " shown");
		public void Hide() => Console.WriteLine("banner " + adUnitId + " hidden");
		public void Destroy() => Console.WriteLine("banner " + adUnitId + " destroyed");
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		/// <summary>
		/// Ready at once here; the real plugin loads over the network, so IsLoaded turns true only
		/// later.
		/// </summary>
		public void LoadAd(AdRequest request) {
			loaded = true;
			Console.WriteLine("interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded() => loaded;
		public void Show() => Console.WriteLine("interstitial " + adUnitId + " shown");
	}
}
