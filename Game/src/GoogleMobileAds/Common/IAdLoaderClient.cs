using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Common interface for a native ad loader client.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// The event raised when an ad loader fails to load an ad.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// The event raised when a custom native ad template is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads a custom native ad with the specified request.
        /// </summary>
        /// <param name="request">The ad request.</param>
        void LoadAd(AdRequest request);
    }
}
