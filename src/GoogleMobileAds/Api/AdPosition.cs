/*
 * Screen edge where a banner ad is placed, used by CreateBannerView.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
