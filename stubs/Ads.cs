// Stand-in for the ad services, which can't be reached here: Unity Ads (UnityEngine.Advertisements),
// always holding a test ad, and Google Mobile Ads' interstitial (GoogleMobileAds.Api), which loads a
// blank test ad at once when requested.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {

		public static bool IsReady() => true;

		public static void Show() => Console.WriteLine("Unity Ads: a test ad shows");
	}
}

namespace GoogleMobileAds.Api {

	public class AdRequest { }

	public class InterstitialAd {

		readonly string adUnitId;
		bool loaded;

		public event EventHandler OnAdLoaded;
		public event EventHandler OnAdOpening;
		public event EventHandler OnAdClosed;
		public event EventHandler OnAdLeavingApplication;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request) {
			Console.WriteLine("Google Mobile Ads: test interstitial loaded for " + adUnitId);
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show() {
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
