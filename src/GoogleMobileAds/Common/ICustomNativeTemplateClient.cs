namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using UnityEngine;

    using GoogleMobileAds;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Client proxy abstraction for custom native ads.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the identifier for the custom native formt  of this ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the byte array of the image with the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the keys of all the assets that have been loaded.
        /// This method can be used to build the custom native ad
        /// and is intended to be used with ICustomNativeTemplateClient.GetText
        /// and ICustomNativeTemplateClient.GetImageByteArray.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text value of the asset with the specified key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs a click on the asset with the specified key.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression. With this method, all method calls needed for a complete
        /// ad impression on Google's server is performed.
        /// </summary>
        void RecordImpression();
    }
}
