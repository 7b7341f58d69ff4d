namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Common interface for a MobileAds client.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initialize the Google Mobile Ads SDK
        /// </summary>
        /// <param name="appId">Google AdMod or AdWords App ID.</param>
        void Initialize(
            string appId);

        /// <summary>
        /// Sets the Google Mobile Ads Global SDK volume.
        /// </summary>
        /// <param name="volume">The new global SDK app volume [0..1.0]</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets the Google Mobile Ads Global SDK volume to muted.
        /// </summary>
        /// <param name="muted">If set to <c>true</c> all ads will play muted.</param>
        void SetApplicationMuted(bool muted);
    }
}
