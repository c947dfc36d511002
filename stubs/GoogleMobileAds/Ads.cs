/*
 * Stand-in for the ad SDK, compiled with the game: no real ads and no network; each call writes
 * what it did to the log. An interstitial is ready one second (real time) after its request, and
 * shows once.
 */
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class InterstitialAd {
		// When the requested ad is ready; never while none is requested.
		float readyAt = float.PositiveInfinity;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) {
			readyAt = Time.realtimeSinceStartup + 1;
			Debug.Log("interstitial requested");
		}

		public bool IsLoaded() { return Time.realtimeSinceStartup >= readyAt; }

		public void Show() {
			if(!IsLoaded()) {
				Debug.Log("interstitial not ready");
				return;
			}
			readyAt = float.PositiveInfinity;
			Debug.Log("interstitial shown");
		}

		public void Destroy() { Debug.Log("interstitial destroyed"); }
	}

	public class BannerView {
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

		public void LoadAd(AdRequest request) { Debug.Log("banner " + position + " loaded"); }
		public void Show() { Debug.Log("banner " + position + " shown"); }
		public void Hide() { Debug.Log("banner " + position + " hidden"); }
		public void Destroy() { Debug.Log("banner " + position + " destroyed"); }
	}
}
