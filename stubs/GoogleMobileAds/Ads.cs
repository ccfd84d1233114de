// Stand-in for the Google Mobile Ads SDK: no ads are fetched or drawn. A load completes on a later
// frame; a shown ad raises its events on later frames, never inside Show(), and is then used up.
// Each event is printed.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        /// <summary>
        /// Only prints the id in this stub; the real SDK sets itself up here.
        /// </summary>
        public static void Initialize(string appId)
        {
            MonoBehaviour.print("MobileAds.Initialize " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class CustomNativeTemplateAd
    {
    }

    public abstract class Ad
    {
        class Events : MonoBehaviour
        {
        }

        static Events events;
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            return loaded;
        }

        public void LoadAd(AdRequest request)
        {
            // Every load succeeds one frame later and OnAdFailedToLoad is never raised here, while
            // the real SDK raises it when no ad is served.
            Later(() => { loaded = true; Raise("OnAdLoaded", OnAdLoaded, EventArgs.Empty); });
        }

        // Each step runs one frame after the one before it.
        protected void Later(params Action[] steps)
        {
            if (events == null)
            {
                events = new GameObject("AdEvents").AddComponent<Events>();
            }
            events.StartCoroutine(Run(steps));
        }

        static IEnumerator Run(Action[] steps)
        {
            foreach (Action step in steps)
            {
                yield return null;
                step();
            }
        }

        protected void Raise<T>(string name, EventHandler<T> handler, T args)
        {
            MonoBehaviour.print(GetType().Name + " " + name);
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected void Opening()
        {
            Raise("OnAdOpening", OnAdOpening, EventArgs.Empty);
        }

        protected void Closed()
        {
            Raise("OnAdClosed", OnAdClosed, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void Show()
        {
            MonoBehaviour.print("BannerView shown");
        }

        public void Hide()
        {
            MonoBehaviour.print("BannerView hidden");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void Show()
        {
            loaded = false;
            Later(Opening, Closed);
        }

        public void Destroy()
        {
            loaded = false;
            MonoBehaviour.print("InterstitialAd destroyed");
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LoadAd(request);
        }

        public void Show()
        {
            loaded = false;
            // The reward is always 10 "coins" here; the real SDK reports the type and amount set
            // for the ad unit.
            Later(() => { Opening(); Raise("OnAdStarted", OnAdStarted, EventArgs.Empty); },
                () => { Raise("OnAdRewarded", OnAdRewarded, new Reward { Type = "coins", Amount = 10 }); Closed(); });
        }
    }
}
