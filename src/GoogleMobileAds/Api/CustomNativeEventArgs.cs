using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed when a custom native ad received event occurs.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// The custom native template ad that was received.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }

    }
}
