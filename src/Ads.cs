/*
 * Loads a bottom banner spanning the screen width and heightPercentage of its height, and preloads
 * one interstitial that ShowInterstitial displays only after it has loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour {

  private InterstitialAd interstitial;
	private string adUnitIdBanner = "YOUR_BANNER_AD_UNIT_ID";
	private string adUnitIdInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	public float heightPercentage = 0.1f;

  // Use this for initialization
	private void Start(){
    // Both requests run only while no interstitial exists, so once per component.
    if (interstitial == null) {
			RequestBanner();
      RequestInterstitial();
    }
	}

  // Update is called once per frame
  void Update () {
	}

	private void RequestBanner () {

		AdSize adSize = new AdSize (Screen.width, (int)(Screen.height * heightPercentage));

		BannerView bannerView = new BannerView(adUnitIdBanner, adSize, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}

	private void RequestInterstitial () {

		interstitial = new InterstitialAd(adUnitIdInterstitial);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	public void ShowInterstitial () {
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
}
