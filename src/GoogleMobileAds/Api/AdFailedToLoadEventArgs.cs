using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Provides a message as to why the request failed.
        /// </summary>
        public string Message { get; set; }
    }
}
