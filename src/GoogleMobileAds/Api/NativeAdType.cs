namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Requests may suggest the type(s) of natives formats for the adapter
    /// to request. An adapter may not support a requested native ad format.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The requested custom template format.
        /// </summary>
        CustomTemplate
    }
}
