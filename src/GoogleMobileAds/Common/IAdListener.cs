using System;
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad listener that gets notified of various ad events.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is received and ready to be presented; i.e., AdView.Show() can be called.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad is cannot be received.
        /// </summary>
        /// <param name="message">String containing the relevant error message.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when the user is about to return to the application after clicking on an ad.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the user has clicked on an ad closes it.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when an in-app purchase ad has completed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the user taps on an ad and moves to another application.
        /// Typically this will happen when the AppStore is opened.
        /// </summary>
        void FireAdLeftApplication();
    }
}
