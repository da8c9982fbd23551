using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface to display an interstitial advertisement in a Google mobile app.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Create a new Interstitial client.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Load an interstitial ad using the given ad request parameters.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Whether an ad has been successfully loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Show an interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys and releases an `DFPInterstitial` client as well as its associated resources.
        /// </summary>
        void DestroyInterstitial();
    }
}
