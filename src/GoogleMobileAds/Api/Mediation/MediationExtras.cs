using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    /// <summary>
    /// Mediation extras to be used when loading ads.
    /// </summary>
    public abstract class MediationExtras
    {
        public MediationExtras()
        {
            Extras = new Dictionary<String, string>();
        }

        /// <summary>
        /// The constructor starts Extras as an empty dictionary, so subclasses can add pairs
        /// without a null check. Only subclasses can replace it.
        /// </summary>
        public Dictionary<string, string> Extras{ get; protected set; }

        // Name of the mediation extras builder class for Android.
        public abstract string AndroidMediationExtraBuilderClassName
        {
            get;
        }

        // Name of the mediation extras builder class for iOS.
        public abstract string IOSMediationExtraBuilderClassName
        {
            get;
        }
    }
}
