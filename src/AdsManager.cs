/*
 * Manages Google Mobile Ads banner, interstitial and rewarded video ads from one persistent object
 * reached through the static Instance. Awake keeps only the first copy across scene loads. Start
 * reads the ads-removed flag from PlayerPrefs, picks the ad unit IDs, initializes the SDK and
 * requests the first ads. Banner and interstitial ads are requested only while ads are not
 * removed, but the rewarded video is requested either way. Closing an interstitial or a rewarded
 * video starts a new request, and a rewarded video pays coins through CartController only when the
 * static once flag is set.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake to run; later copies destroy themselves, so callers reach the
    /// surviving object here.
    /// </summary>
    public static AdsManager Instance;

    private BannerView smallBanner;
    private InterstitialAd interstitialAd;
    private RewardBasedVideoAd rewardedVideoAd;
    /// <summary>
    /// Becomes true on the first RequestRewardBasedVideo call and stays true. Reloads after each
    /// close then reuse the existing subscriptions instead of stacking duplicates that would fire
    /// every handler several times.
    /// </summary>
    private bool rewardedHandlersRegistered = false;

    public bool IsTestAds = false;

    [Header("Unity Ads")]
    public string UnityAdsId;

    

    // Use this for initialization
    private void Awake()
    {
        // once is static, so this resets the reward gate whenever any AdsManager wakes, even a
        // duplicate that is destroyed right after.
        once = false;
        if (Instance == null)
        {
            // if not, set this instance to the static reference
            Instance = this;

            // this object will persist between scenes
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // if an instance of this is already setup, destroy this object
            Destroy(gameObject);
        }
    }

    private bool IsSmallBannerLoaded = false;

    /// <summary>
    /// Mirrors the PlayerPrefs key IsAdsRemoved. When true, banner and interstitial ads are neither
    /// requested nor shown, but rewarded videos still are.
    /// </summary>
    public bool IsAdsRemoved;

    [Header("GOOGLE Admob Ads")]
    public string AdmobAppId = "YOUR_ADMOB_APP_ID";
    public string BannerID = "YOUR_ADMOB_BANNER_ID";
    public string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    public string RewardedVideoID = "YOUR_ADMOB_REWARDED_VIDEO_ID";
    void Start()
    {
        // This overrides the value set in the inspector, so the branch below replaces the ad unit
        // IDs every time.
        IsTestAds = true;
        IsSmallBannerLoaded = false;
        // A missing key stores 0, so the key exists on the next launch, and ads count as enabled.
        // A stored 0 also means enabled, and any other stored value, for example 1, means removed.
        if (!PlayerPrefs.HasKey("IsAdsRemoved"))
        {
            PlayerPrefs.SetInt("IsAdsRemoved",0);
            IsAdsRemoved = false;
           
        }
        else if (PlayerPrefs.GetInt("IsAdsRemoved") == 0)
        {
            IsAdsRemoved = false;

        }
        else
            IsAdsRemoved = true;


        if (IsTestAds)
        {
            AdmobAppId = "YOUR_ADMOB_APP_ID";
            BannerID = "YOUR_ADMOB_BANNER_ID";
            InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
            RewardedVideoID = "YOUR_ADMOB_REWARDED_VIDEO_ID";

            UnityAdsId = string.Empty;
        }

        IsSmallBannerLoaded = false;

        
        // The SDK is initialized with the app ID before any of the ad requests below.
        MobileAds.Initialize(AdmobAppId);
        if (!IsAdsRemoved)
        {
            RequestBanner();
            RequestInterstitial();
        }

        // Requested whatever IsAdsRemoved says, so rewarded videos stay available after ads are
        // removed.
        RequestRewardBasedVideo();
        
    }

    private void RequestBanner()
    {
        this.smallBanner = new BannerView(BannerID, AdSize.Banner, AdPosition.Bottom);

        // Register for ad events.
        this.smallBanner.OnAdLoaded += this.HandleOnBannerAdLoaded;
        this.smallBanner.OnAdFailedToLoad += this.HandleOnBannerAdFailedToLoad;
        this.smallBanner.OnAdOpening += this.HandleOnBannerAdOpened;
        this.smallBanner.OnAdClosed += this.HandleOnBannerAdClosed;
        this.smallBanner.OnAdLeavingApplication += this.HandleOnBannerAdLeavingApplication;
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.smallBanner.LoadAd(request);

        print("Banner Requested**********************************");
    }

    /// <summary>
    /// The banner exists only if Start created it, which happens only while ads are not removed.
    /// The same IsAdsRemoved check guards both places.
    /// </summary>
    public void ShowSmallBanner()
    {
        if (!IsAdsRemoved)
        {
            smallBanner.Show();
            print("Show Banner**********************************");
        }

    }

    public void HideSmallBanner()
    {
        if (!IsAdsRemoved)
        {
            smallBanner.Hide();
            print("Hide Banner**********************************");
        }

    }

    #region Banner View events

    public void HandleOnBannerAdLoaded(object sender, System.EventArgs args)
    {

    }

    public void HandleOnBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleOnBannerAdOpened(object sender, System.EventArgs args)
    {

    }

    public void HandleOnBannerAdClosed(object sender, System.EventArgs args)
    {

    }

    public void HandleOnBannerAdLeavingApplication(object sender, System.EventArgs args)
    {

    }
    #endregion



    //admob_known as google ads interstitial request
    private void RequestInterstitial()
    {
        // Initialize an InterstitialAd.
        this.interstitialAd = new InterstitialAd(InterstitialID);
        // Register for ad events.
        this.interstitialAd.OnAdLoaded += this.HandleOnInterstitialAdLoaded;
        this.interstitialAd.OnAdFailedToLoad += this.HandleOnInterstitialAdFailedToLoad;
        this.interstitialAd.OnAdOpening += this.HandleOnInterstitialAdOpened;
        this.interstitialAd.OnAdClosed += this.HandleOnInterstitialAdClosed;
        this.interstitialAd.OnAdLeavingApplication += this.HandleOnInterstitialAdLeavingApplication;
        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitialAd.LoadAd(request);
    }

    /// <summary>
    /// Shows only when ads are not removed and the current interstitial has finished loading.
    /// Otherwise nothing happens and no new request is made.
    /// </summary>
    public void ShowInterstitial()
    {
        if (!IsAdsRemoved)
        {
            if (this.interstitialAd.IsLoaded())
            {
                this.interstitialAd.Show();
            }
    
        }
    }

    //admob_known as google ads interstitial ads handler

    #region Interstitial View events

    public void HandleOnInterstitialAdLoaded(object sender, System.EventArgs args)
    {

    }

    public void HandleOnInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleOnInterstitialAdOpened(object sender, System.EventArgs args)
    {

    }

    /// <summary>
    /// An interstitial object shows once. After it closes, it is destroyed to release its native
    /// resources and replaced by a fresh request, ready for the next ShowInterstitial.
    /// </summary>
    public void HandleOnInterstitialAdClosed(object sender, System.EventArgs args)
    {
        this.interstitialAd.Destroy();
        RequestInterstitial();
    }

    public void HandleOnInterstitialAdLeavingApplication(object sender, System.EventArgs args)
    {

    }

    #endregion



    /// <summary>
    /// Runs at Start and after every close, reloading the shared rewarded video with
    /// RewardedVideoID.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        // Get singleton reward based video ad reference.
        this.rewardedVideoAd = RewardBasedVideoAd.Instance;

       



        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        if (!rewardedHandlersRegistered)
        {
            rewardedHandlersRegistered = true;
            this.rewardedVideoAd.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.rewardedVideoAd.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.rewardedVideoAd.OnAdOpening += this.HandleRewardBasedVideoOpened;
            this.rewardedVideoAd.OnAdStarted += this.HandleRewardBasedVideoStarted;
            this.rewardedVideoAd.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.rewardedVideoAd.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.rewardedVideoAd.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
        }

        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardedVideoAd.LoadAd(request, RewardedVideoID);
    }

    /// <summary>
    /// Does nothing if no rewarded video is loaded. The reward arrives later through
    /// HandleRewardBasedVideoRewarded, not from this call.
    /// </summary>
    public void ShowAdmobRewardedVideo()
    {
        if (this.rewardedVideoAd.IsLoaded())
        {
            this.rewardedVideoAd.Show();
        }
       
    }
    #region RewardBasedVideo callback handlers
    //admob_known as google ads rewarded video ads handler
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {

    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {

    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {

    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Reloading on close keeps a rewarded video ready for the next show.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Payment goes through GiveReward, which adds coins only while the once flag is set.
        GiveReward();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {

    }
    #endregion


    public void ShowUnityRewardedAd()
    {
       
    }

    public void ShowUnityVideoAd()
    {
       
    }

    public void Show_Unity_Admob()
    {
       
    }

    //Show admob interstitial first and if not available show unity video ads
    public void Show_Admob_Unity()
    {
        // Prefers a loaded AdMob interstitial. If ads are removed or none is loaded, control
        // passes to ShowUnityVideoAd.
        if (!IsAdsRemoved && this.interstitialAd.IsLoaded())
        {
            this.interstitialAd.Show();
        }
        else
        {
            ShowUnityVideoAd();
        }
    }

    public void ShowRewarded_Unity_Admob()
    {
        
    }

    public void ShowRewarded_Admob_Unity()
    {
        
        // There is no IsAdsRemoved check here, matching Start, which requests rewarded videos
        // regardless of that flag. If none is loaded, ShowUnityRewardedAd runs instead.
        if (this.rewardedVideoAd.IsLoaded())
        {
            this.rewardedVideoAd.Show();
        }
        else
        {
            ShowUnityRewardedAd();
        }
    }

    /// <summary>
    /// Static one-shot gate for GiveReward. Awake resets it to false and GiveReward clears it when
    /// it pays out.
    /// </summary>
    public static bool once = false;
    public void GiveReward()
    {
        // once is cleared before coins are added, so a repeated rewarded callback adds the coin
        // reward only once each time the flag is set.
        if (once)
        {
            once = false;
            CartController.cartcontroller.AddCoinReward();
        }
    }
}
