using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// This is a dummy implementation of the banner and interstitial client interfaces.  It is here to allow
    // compile-time usage of the library on unsupported platforms.
    internal class DummyClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// The listener is ignored, so no ad events are ever raised.
        /// </summary>
        public DummyClient(IAdListener listener)
        { }

        #region IGooleMobileAdsBannerClient methods

        /// <summary>
        /// Banner calls below do nothing.
        /// </summary>
        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        { }

        public void LoadAd(AdRequest request)
        { }

        public void ShowBannerView()
        { }

        public void HideBannerView()
        { }

        public void DestroyBannerView()
        { }

        #endregion

        #region IGoogleMobileAdsInterstitialClient methods

        public void CreateInterstitialAd(string adUnitId)
        { }

        public bool IsLoaded()
        {
            // Always reports loaded, so callers go straight to ShowInterstitial, which does
            // nothing here.
            return true;
        }

        public void ShowInterstitial()
        { }

        public void DestroyInterstitial()
        { }

        #endregion
    }
}
