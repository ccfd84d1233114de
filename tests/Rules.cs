/*
 * Checks the branches the store and offer features rely on. These are a refusal when coins are
 * short, one payment per armed rewarded video, removed ads, the install list's filter and icon
 * cache, the tutorial coin grant, offers while offline, singular wording, and which popup a closed
 * warning returns to. Each test starts a level through Play and runs the frames after every click.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = Configurations.State;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class Rules : Play
{
    [Fact]
    public void TooFewCoinsSpendNothingAndOpenBuyCoins()
    {
        // 10 coins is below superaim's price. Nothing is spent, the count stays 0, and the
        // buy-coins popup takes the store's place.
        Start(3, 10);
        Click(cart.OpenStorePopup);
        Click(cart.BuySuperAim);
        Assert.Equal("10", Coins);
        Assert.Equal("0", cart.boosterTextCount.superaimCount.text);
        Assert.True(cart.BuyCoinPopup.activeSelf);
        Assert.False(cart.StorePopup.activeSelf);
    }

    [Fact]
    public void VideoRewardIsPaidOncePerArmedVideoAndNotUnarmed()
    {
        Start(1);
        Click(() => cart.OpenFreeCoinPopup(3));
        // Without PlayVideo first, showing the rewarded video pays nothing.
        Click(AdsManager.Instance.ShowAdmobRewardedVideo);
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        Click(cart.PlayVideo);
        // PlayVideo itself pays 10, as in the store test. The show after it adds nothing, so the
        // total stays 10.
        Click(AdsManager.Instance.ShowAdmobRewardedVideo);
        Assert.Equal(10, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void RemovedAdsShowNoBannerNorInterstitialButTheVideo()
    {
        // The removed-ads flag is saved before the scene loads, so the ads manager reads it at
        // start.
        Start(1, 0, () => PlayerPrefs.SetInt("IsAdsRemoved", 1));
        Click(AdsManager.Instance.ShowSmallBanner);
        Click(AdsManager.Instance.ShowInterstitial);
        Click(AdsManager.Instance.Show_Admob_Unity);
        Click(AdsManager.Instance.ShowRewarded_Admob_Unity);
        string log = printed.ToString();
        Assert.DoesNotContain("BannerView", log);
        Assert.DoesNotContain("InterstitialAd", log);
        // Only the rewarded video still runs and pays.
        Assert.Contains("RewardBasedVideoAd OnAdRewarded", log);
    }

    [Fact]
    public void InstalledAppsAreLeftOutAndIconsAreCachedById()
    {
        // One of the two listed apps is marked installed before the scene loads.
        Start(1, 0, () => PlayerPrefs.SetInt(CoinManager.KEY_INSTALL + "https://play.google.com/store/apps/details?id=com.example.puzzletown", 1));
        Click(() => cart.OpenFreeCoinPopup(3));
        InstallAppController apps = cart.GetFreeCoinPopup.GetComponent<Transform>().GetChild(3).GetComponent<InstallAppController>();
        // The installed app is left out, so only one item remains in the list.
        Assert.Equal(1, apps.ListParent.childCount);
        InstallAppItem first = apps.ListParent.GetChild(0).GetComponent<InstallAppItem>();
        // The loaded icon is cached in IconInstallAppList at the item's id.
        Assert.Same(first.icon.sprite, VGLib.vgLib.IconInstallAppList[first.iteminfo.id]);

        InstallAppItem later = Object.Instantiate(apps.ItemPrefab).GetComponent<InstallAppItem>();
        later.iteminfo = first.iteminfo;
        later.SetInfo();
        // A fresh item given the same info gets the very same sprite object from SetInfo.
        Assert.Same(first.icon.sprite, later.icon.sprite);
    }

    [Fact]
    public void TutorialBonusIsGrantedOnceAndTakenBackOnClosingWithoutBuying()
    {
        Start(2, 5);
        TutorialController.instance.isWaitingCoin = true;
        Click(() => cart.ShowBuyBoosterPopup(Configurations.BoosterItem.RAINBOW, 20, null, "Rainbow"));
        // While the tutorial waits for coins, opening the popup grants 20 coins, taking 5 to 25.
        // The grant matches the price passed in.
        Assert.Equal(25, PlayerPrefs.GetInt("coin"));
        Click(() => cart.CloseBuyBoosterPopup(false));
        // Closing without buying takes the 20 back and shows the level-select ConfirmPlayMenu
        // again.
        Assert.Equal(5, PlayerPrefs.GetInt("coin"));
        Assert.True(Camera.main.GetComponent<LevelSelectController>().ConfirmPlayMenu.activeSelf);

        TutorialController.instance.isWaitingCoin = true;
        Click(() => cart.ShowBuyBoosterPopup(Configurations.BoosterItem.RAINBOW, 20, null, "Rainbow"));
        // A second wait grants nothing, so the balance stays 5.
        Assert.Equal(5, PlayerPrefs.GetInt("coin"));

        // Resetting Promotion to 0 lets the grant happen again. With 0 coins, the granted 20 is
        // spent on the rainbow, so closing takes nothing back: the balance stays 0 and one rainbow
        // is owned.
        PlayerPrefs.SetInt("Promotion", 0);
        PlayerPrefs.SetInt("coin", 0);
        TutorialController.instance.isWaitingCoin = true;
        Click(() => cart.ShowBuyBoosterPopup(Configurations.BoosterItem.RAINBOW, 20, null, "Rainbow"));
        Click(cart.BuyBooster);
        Click(() => cart.CloseBuyBoosterPopup(false));
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        Assert.Equal("1", cart.booster.rainBow.count.text);
    }

    [Fact]
    public void RatingAndVideoOffersDoNothingOffline()
    {
        Start(1);
        Offline();
        Click(cart.GetRewardRateApp);
        Click(cart.GetRate2);
        Click(cart.ShowVideoVungle);
        Click(cart.ShowVideoCharBoot);
        // While offline, none of the rating or video offers pays, the rate button stays
        // interactable, and no URL is opened.
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        Assert.True(cart.rateApp.interactable);
        Assert.DoesNotContain("OpenURL", printed.ToString());
    }

    [Fact]
    public void OfflineStartHidesGetCoinsAndKeepsTheRateButton()
    {
        // Both the rated flag and the offline state are set before the scene loads.
        Start(1, 0, () => { Utilities.PlayerPrefs.SetBool("Rated", true); Offline(); });
        Assert.False(cart.btnGetCoins.activeSelf);
        // Offline, the rate button stays shown even though Rated is set, unlike the online start
        // in the store test.
        Assert.True(cart.rateApp.gameObject.activeSelf);
    }

    [Fact]
    public void ExtraBubbleTextSaysPetForOneAndPetsForSeveral()
    {
        Start(3);
        // With result set to 4, the message switches to the singular. The default level 3 message
        // names 3 pets.
        GameManager.currentInstance.result = 4;
        Click(cart.ShowAddExtraBubblePopup);
        Assert.Equal("The only 1 pet to save\r\nGet 10 bubbles to save it", cart._10ExtraPopup.transform.GetChild(7).GetComponent<Text>().text);
    }

    [Fact]
    public void WarningInLevelSelectAndPlayGoesBackWhereItCameFrom()
    {
        Start(2);
        LevelSelectController select = Camera.main.GetComponent<LevelSelectController>();
        Click(() => LevelSelectController.ShowPlayDialog(7));
        Click(cart.Warning);
        // The warning hides the level-select confirm menu while it is open.
        Assert.False(select.ConfirmPlayMenu.activeSelf);
        Assert.True(cart.NotEnoughPopup.activeSelf);
        Click(cart.CloseWarning);
        Assert.True(select.ConfirmPlayMenu.activeSelf);

        Click(cart.Warning);
        // Going from the warning to the free-coin popup and closing it also leads back to the
        // confirm menu. The level last visited, 7, is kept.
        Click(() => cart.OpenFreeCoinPopup(1));
        Click(cart.CloseFreeCoinPopup);
        Assert.True(select.ConfirmPlayMenu.activeSelf);
        Assert.Equal(7, LevelSelectController.LastVisit);

        Start(3);
        Click(cart.ShowAddExtraBubblePopup);
        Click(cart.Warning);
        Assert.Equal(State.WARNING, CoinManager.action.gameState);
        Click(cart.CloseWarning);
        // At level 3, a warning opened from the extra-bubble popup returns to the lose menu when
        // closed.
        Assert.True(GameplayController.Instance.loseMenu.activeSelf);

        Click(() => cart.ShowBuyBoosterPopup(Configurations.BoosterItem.RAINBOW, 20, null, "Rainbow"));
        Click(cart.Warning);
        Click(cart.CloseWarning);
        // A warning opened from the booster popup returns the state to PLAYING. The route through
        // the free-coin popup below ends the same way.
        Assert.Equal(State.PLAYING, CoinManager.action.gameState);
        Click(() => cart.ShowBuyBoosterPopup(Configurations.BoosterItem.RAINBOW, 20, null, "Rainbow"));
        Click(cart.Warning);
        Click(() => cart.OpenFreeCoinPopup(1));
        Click(cart.CloseFreeCoinPopup);
        Assert.Equal(State.PLAYING, CoinManager.action.gameState);
    }
}
