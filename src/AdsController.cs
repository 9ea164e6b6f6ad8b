using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Shows an interstitial ad when a round is lost. DummyClient is the ad client, which loads at once
/// and shows nothing.
/// </summary>
public class AdsController : MonoBehaviour {

	public string adUnitId;
	private IGoogleMobileAdsInterstitialClient interstitial;

	void Start () {
		interstitial = new DummyClient(null);
		interstitial.CreateInterstitialAd(adUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void HandleGameEnded () {
		if (interstitial.IsLoaded()) {
			interstitial.ShowInterstitial();
		}
	}
}
