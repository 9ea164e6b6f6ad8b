// Stand-in for the Google Mobile Ads plug-in: only the types its DummyClient needs.
namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }

	public class AdSize {

		public static readonly AdSize Banner = new AdSize (320, 50);

		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize (int width, int height) {
			Width = width;
			Height = height;
		}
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
		bool IsLoaded ();
		void ShowInterstitial ();
		void DestroyInterstitial ();
	}
}
