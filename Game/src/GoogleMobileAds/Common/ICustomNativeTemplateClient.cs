using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Common interface for the custom native template ad client.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the custom native template ID on success, null on failure.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the byte array for an image asset.
        /// </summary>
        /// <returns>The image bytes, or null if not an image asset.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the list of asset names.
        /// </summary>
        /// <returns>List of asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text asset for a given key.
        /// </summary>
        /// <returns>Text assets.</returns>
        /// <param name="key">Asset Key.</param>
        string GetText(string key);

        /// <summary>
        /// Indicates to the Google Mobile Ads SDK that the user has clicked on an asset
        /// that is not managed by the Google Mobile Ads SDK.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// It takes no asset name, unlike PerformClick, so it concerns the whole ad rather than a
        /// single asset.
        /// </summary>
        void RecordImpression();
    }
}
