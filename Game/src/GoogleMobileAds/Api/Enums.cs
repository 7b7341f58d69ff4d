using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// Native ad types supported by the request.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so every request has value 0.
        /// </summary>
        CustomTemplate
    }
}
