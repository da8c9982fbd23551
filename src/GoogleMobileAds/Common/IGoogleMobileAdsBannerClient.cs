using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for controlling a MobileAd banner client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Create a new Banner client.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an advertisement.
        /// </summary>
        /// <param name="request">Ad request with targeting and keyword info.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the Ad on screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the Ad from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the Ad.
        /// </summary>
        void DestroyBannerView();
    }
}
