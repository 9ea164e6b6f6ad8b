// Stand-in for the Google Mobile Ads plug-in: only the types its DummyClient needs.
namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }

	public class AdSize {
	}

	public class AdRequest {

		AdRequest () {
		}

		public class Builder {

			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}
}

namespace GoogleMobileAds.Common {

	using GoogleMobileAds.Api;

	public interface IAdListener {
	}

	public interface IGoogleMobileAdsBannerClient {
		void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position);
		void LoadAd (AdRequest request);
		void ShowBannerView ();
		void HideBannerView ();
		void DestroyBannerView ();
	}

	public interface IGoogleMobileAdsInterstitialClient {
		void CreateInterstitialAd (string adUnitId);
		void LoadAd (AdRequest request);
		bool IsLoaded ();
		void ShowInterstitial ();
		void DestroyInterstitial ();
	}
}
