/*
 * Persistent helper reached through the static instance, which the latest Awake sets. LoadLevel
 * sets loading, so OnGUI covers the screen and disables the GUI until OnLevelWasLoaded clears it.
 * It also manages Google Mobile Ads banner and interstitial ads. Interstitial starts the ad flow
 * by setting loadingAd, loading and the start time t. Update then freezes time, shows the ad once
 * loaded, and gives up after 5 real seconds; regaining focus also ends the flow.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class Utility : MonoBehaviour {

	public static Utility instance;
	public Texture2D loadingTexture;
	public bool loading;
	public bool amazon;

	bool loadingAd;
	float t, t2;
	public bool showAdAfterNextLoad;
	public string bannerID = "YOUR_BANNER_AD_UNIT_ID";
	public string interstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	
	private InterstitialAd interstitial;
	private BannerView banner;

	void Awake() {
		instance = this;
	}
	
	void Update() {
		if(loadingAd) {
			Time.timeScale = 0;
			t2 = Time.realtimeSinceStartup - t;
			if(interstitial != null && interstitial.IsLoaded()) {
				interstitial.Show();
			}
			// realtimeSinceStartup is not affected by timeScale 0, so the 5-second timeout still
			// advances while the game is frozen.
			if(Time.realtimeSinceStartup - t > 5) {
				loadingAd = false;
				loading = false;
				DestroyInterstitial();
				Time.timeScale = 1;
			}
		}
	}

	public void LoadLevel(int i) {
		loading = true;
		Application.LoadLevel(i);
	}
	
	public void LoadLevel(string s) {
		loading = true;
		Application.LoadLevel(s);
	}
	
	public void CrossPromo() {
		Instantiate(Resources.Load("CrossPromo", typeof(GameObject)));
	}
	
	void OnLevelWasLoaded(int i) {
		loading = false;
		// Every scene except index 0 requests an interstitial on load.
		if(i != 0) {
			LoadInterstitial();
		}

		// A flag set before a reload, as in MenuIngame, starts the ad flow once the new scene is
		// in.
		if(showAdAfterNextLoad) {
			LoadInterstitial();
			Interstitial();
			showAdAfterNextLoad = false;
		}
	}
	
	void OnApplicationFocus(bool hasFocus) {
		// Regaining focus during the ad flow ends it, restores time and requests a fresh
		// interstitial.
		if(loadingAd && hasFocus) {
			loadingAd = false;
			loading = false;
			DestroyInterstitial();
			Time.timeScale = 1;
			LoadInterstitial();
		}
	}
	
	void OnGUI() {
		if(loading) {
			// A depth of -1 draws this overlay in front of other GUI scripts.
			GUI.depth = -1;
			GUI.enabled = false;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture);
			GUI.depth = 0;
		} else {
			GUI.enabled = true;
		}
	}


	public void LoadBanner() {

		// The banner is created once and reused; later calls only request a new ad.
		if(banner == null)
			banner = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Top);

		AdRequest request = new AdRequest.Builder().Build();
		banner.LoadAd(request);
	}

	public void ShowBanner() {
		if(banner != null) {
			banner.Show();
		}
	}

	public void HideBanner() {
		if(banner != null) {
			banner.Hide();
		}
	}

	public void DestroyBanner() {
		if(banner != null) {
			banner.Destroy();
			// Clearing the field lets LoadBanner build a new view.
			banner = null;
		}
	}

	public void LoadInterstitial() {
		if(interstitial == null)
			interstitial = new InterstitialAd(interstitialID);

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	public void ShowInterstitial() {

		if(interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			// When no ad is ready yet, this only requests one, leaving Update to show it once
			// loaded.
			this.LoadInterstitial();
		}
	}

	public void DestroyInterstitial() {
		if (interstitial != null) {
			interstitial.Destroy();
			interstitial = null;
		}
	}

	public void Interstitial() {
		StartCoroutine(InterstitialIE());
	}
	
	private IEnumerator InterstitialIE() {
		loadingAd = true;
		loading = true;
		t = Time.realtimeSinceStartup;
		ShowInterstitial();
		yield return null;
	}
}
