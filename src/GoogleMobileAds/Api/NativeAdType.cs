using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad with custom template.
        /// </summary>
        CustomTemplate
    }
}
