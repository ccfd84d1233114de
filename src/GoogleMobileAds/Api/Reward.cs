using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Reward Event Args.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Reward item type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Reward item amount.
        /// </summary>
        public double Amount { get; set; }
    }
}
