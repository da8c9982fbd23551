namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Denotes gender supplied as targeting information of an ad
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The unknown gender option for an ad request.
        /// </summary>
        Unknown,

        /// <summary>
        /// The male gender option for an ad request.
        /// </summary>
        Male,

        /// <summary>
        /// The female gender option for an ad request.
        /// </summary>
        Female
    }
}
