/*
 * Runs each store, offer, ad and settings feature once through Play. Each test starts a level with
 * chosen saved coins and prefs, calls the handlers a player would click, and lets the queued
 * frames run after every click before asserting. Results are read from the shared singletons, from
 * PlayerPrefs and from the printed output that Play collects. Start's reset is what keeps one
 * test's coins and flags out of the next. At level 1 the popup states are read from
 * HomeScene.home; at level 3 they are read from CoinManager.action.
 */
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = Configurations.State;

/// <summary>
/// One short test a job of the store, the offers, the ads and the settings.
/// </summary>
public class Jobs : Play
{
    [Fact]
    public void StoreScreenAtStartShowsSavedCoinsPricesAndCounts()
    {
        // Both prefs are written after Start's reset and before the scene loads. The store
        // therefore reads a saved superaim count of 2 and an already-given rating when it first
        // shows.
        Start(1, 120, () => { PlayerPrefs.SetInt("superaim", 2); Utilities.PlayerPrefs.SetBool("Rated", true); });
        // Every coin display shows the saved balance. There are two displays here, and both read
        // 120.
        Assert.Equal(new[] { "120", "120" }, System.Array.ConvertAll(cart.coinNumbers, text => text.text));
        Assert.Equal("25", cart.ItemPrices[1].text);
        Assert.Equal("2", cart.boosterTextCount.superaimCount.text);
        Assert.True(cart.btnGetFreeCoin.activeSelf);
        // With Rated set, the rate button is hidden, while the free-coin button above stays
        // active.
        Assert.False(cart.rateApp.gameObject.activeSelf);
        // The network is reachable at start, so the get-coins button is shown.
        Assert.True(cart.btnGetCoins.activeSelf);
    }

    [Fact]
    public void BuyingABoosterSpendsItsPriceAndShowsTheCount()
    {
        // 120 coins pay for exactly one rainbow and one dragon bubble. The balance ends at 0 with
        // one of each bought.
        Start(3, 120);
        Click(cart.OpenStorePopup);
        Click(cart.BuyRainbow);
        Click(() => cart.BuyBooster(cart.booster.dragonBubble));
        Assert.Equal("0", Coins);
        Assert.Equal("1", cart.boosterTextCount.rainbowCount.text);
        // The rainbow count appears in two places, the booster bar's label and the store's booster
        // list, and both must read 1.
        Assert.Equal("1", cart.booster.rainBow.count.text);
        Assert.Equal(1, cart.booster._dragonEggCount);
        // The purchase is also logged to the printed output by item name.
        Assert.Contains("Buy Item Rainbow", printed.ToString());
    }

    [Fact]
    public void TenExtraBubblesCost40AndAddTenShots()
    {
        // Starting with 50 coins and paying the 40 shown on the button leaves the 10 coins
        // asserted after buying.
        Start(3, 50);
        Click(cart.ShowAddExtraBubblePopup);
        // The message is the Text on the child at index 7 of the popup. Its two lines are joined
        // with CRLF, so the expected string needs \r\n.
        Assert.Equal("The only 3 pets to save\r\nGet 10 bubbles to save them", cart._10ExtraPopup.transform.GetChild(7).GetComponent<Text>().text);
        Assert.Equal("Buy 40", cart.txtPrice10Extra.text);
        Click(cart.Buy10Extra);
        Assert.Equal("10", Coins);
        Assert.Equal(13, GameplayController.Instance.shootsLeft);
        // After buying, the confirm popup replaces the extra-bubble popup. Closing it hides the
        // whole cart.
        Assert.True(cart.ConfirmPopup.activeSelf);
        Assert.False(cart._10ExtraPopup.activeSelf);
        Click(cart.CloseConfirmPopup);
        Assert.False(cart.gameObject.activeSelf);
    }

    [Fact]
    public void TutorialBoosterPopupPaysTheFirstLanternFill()
    {
        Start(3, 0);
        // The balance is 0 and the price given is 15.
        Click(() => cart.ShowBuyBoosterPopup(Configurations.BoosterItem.LANDTERNFILL_GREEN, 15, null, "Fill"));
        Assert.True(cart.BuyBoosterPopup.activeSelf);
        Click(cart.BuyBooster);
        // Buying still leaves the balance at 0 and fills lantern bottle 3. This tutorial purchase
        // costs the player nothing.
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        Assert.True(GameplayController.Instance.bottleFull[3]);
        Assert.False(cart.BuyBoosterPopup.activeSelf);
    }

    [Fact]
    public void StorePopupOpensAndClosesWithTheStates()
    {
        Start(1);
        Click(cart.OpenStorePopup);
        Assert.True(cart.StorePopup.activeInHierarchy);
        // At level 1, the store's state is kept on HomeScene.home. Closing the store sets it back
        // to NOTHING.
        Assert.Equal(State.SHOPPING, HomeScene.home.state);
        Click(cart.CloseStorePopup);
        Assert.False(cart.StorePopup.activeInHierarchy);
        Assert.Equal(State.NOTHING, HomeScene.home.state);

        // Calling Start again resets the prefs and loads level 3, where the state lives on
        // CoinManager.action. ClosePopup hides the cart and returns that state to PLAYING.
        Start(3);
        Click(cart.OpenStorePopup);
        Click(cart.ClosePopup);
        Assert.False(cart.gameObject.activeSelf);
        Assert.Equal(State.PLAYING, CoinManager.action.gameState);
    }

    [Fact]
    public void NotEnoughCoinsWarningReplacesTheStoreAndGivesItBack()
    {
        Start(1);
        Click(cart.OpenStorePopup);
        Click(cart.Warning);
        Assert.True(cart.NotEnoughPopup.activeSelf);
        Assert.False(cart.StorePopup.activeSelf);
        Assert.Equal(State.WARNING, HomeScene.home.state);
        // Closing the warning restores the popup it replaced, together with that popup's state:
        // here, the store and SHOPPING.
        Click(cart.CloseWarning);
        Assert.False(cart.NotEnoughPopup.activeSelf);
        Assert.True(cart.StorePopup.activeSelf);
        Assert.Equal(State.SHOPPING, HomeScene.home.state);
    }

    [Fact]
    public void BuyCoinsPopupOpensAndGoesBackToTheStore()
    {
        Start(1);
        Click(cart.OpenStorePopup);
        Click(() => cart.OpenBuyCoinsPopup(2));
        Assert.True(cart.BuyCoinPopup.activeSelf);
        Assert.False(cart.StorePopup.activeSelf);
        // Even at level 1, the buy-coins state is asserted on CoinManager.action, not on
        // HomeScene.home as the store's state is.
        Assert.Equal(State.BUYCOINS, CoinManager.action.gameState);
        Click(cart.CloseBuyCoinsPopup);
        Assert.False(cart.BuyCoinPopup.activeSelf);
        Assert.True(cart.StorePopup.activeSelf);
    }

    [Fact]
    public void FreeCoinPopupOpensAndCloses()
    {
        Start(1);
        Click(() => cart.OpenFreeCoinPopup(3));
        Assert.True(cart.GetFreeCoinPopup.activeInHierarchy);
        Assert.Equal(State.GETFREECOIN, HomeScene.home.state);
        Click(cart.CloseFreeCoinPopup);
        Assert.False(cart.gameObject.activeSelf);
        Assert.Equal(State.NOTHING, HomeScene.home.state);
        // Opening the popup logs its analytics screen name through the printed output.
        Assert.Contains("Get Free Coins Screen", printed.ToString());

        // The Show and Hide pair closes the same way: the cart is hidden and the state is NOTHING.
        Click(() => cart.ShowFreeCoinPopup());
        Click(cart.HideFreeCoinPopup);
        Assert.False(cart.gameObject.activeSelf);
        Assert.Equal(State.NOTHING, HomeScene.home.state);
    }

    [Fact]
    public void WatchingTheRewardedVideoPaysTenCoins()
    {
        Start(1);
        Click(() => cart.OpenFreeCoinPopup(3));
        // PlayVideo pays 10. The saved balance and the shown balance both reach 10 once the frames
        // after the click have run.
        Click(cart.PlayVideo);
        Assert.Equal(10, PlayerPrefs.GetInt("coin"));
        Assert.Equal("10", Coins);
        Click(cart.ShowVideoVungle);
        Click(cart.ShowVideoCharBoot);
        // The Vungle and CharBoot videos add 13 between them, taking the balance from 10 to 23,
        // and leave pn hidden.
        Assert.Equal("23", Coins);
        Assert.False(cart.pn.activeSelf);
    }

    [Fact]
    public void RatingOpensTheStorePageAndPaysOnce()
    {
        Start(2);
        Click(cart.GetRewardRateApp);
        // Opening the store page and logging the rating event are both checked in the printed
        // output.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.bubbles", printed.ToString());
        Assert.Contains("Rating / Click / Level Rating", printed.ToString());
        Assert.Equal("20", Coins);
        Assert.False(cart.rateApp.interactable);
        Assert.True(Utilities.PlayerPrefs.GetBool("Rated", false));
        // A second rating click pays nothing, so the saved balance stays at 20.
        Click(cart.GetRate2);
        Assert.Equal(20, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void InstallingAnAppFromTheListPaysItsCoins()
    {
        Start(1);
        Click(() => cart.OpenFreeCoinPopup(3));
        // The install list sits on the child at index 3 of the free-coin popup. Two apps are
        // listed.
        InstallAppController apps = cart.GetFreeCoinPopup.GetComponent<Transform>().GetChild(3).GetComponent<InstallAppController>();
        Assert.Equal(2, apps.ListParent.childCount);
        InstallAppItem item = apps.ListParent.GetChild(1).GetComponent<InstallAppItem>();
        Assert.Equal("Word Farm", item.appname.text);
        // The 64 comes from the icon file's PNG header, which the stub's LoadImage reads without
        // decoding any pixels.
        Assert.Equal(64, item.icon.sprite.texture.width);
        Assert.True(item.Loading == null);
        Click(item.InstallNow);
        Assert.Contains("OpenURL " + item.iteminfo.installUrl, printed.ToString());
        // The install is recorded as 1 under KEY_INSTALL plus the install URL. This is the same
        // key VGLib.CheckFreeCoinAvailable reads to skip apps already installed.
        Assert.Equal(1, PlayerPrefs.GetInt(CoinManager.KEY_INSTALL + item.iteminfo.installUrl));
        Assert.False(item.GetButton.interactable);
        // Installing pays this app's 5 coins, starting from 0.
        Assert.Equal("5", Coins);
    }

    [Fact]
    public void AdsLoadShowAndReload()
    {
        Start(1);
        AdsManager ads = AdsManager.Instance;
        // The banner is shown, then hidden. Of the three full-screen calls that follow, an
        // interstitial close is logged exactly twice and the rewarded video logs its reward.
        Click(ads.ShowSmallBanner);
        Click(ads.HideSmallBanner);
        Click(ads.ShowInterstitial);
        Click(ads.Show_Admob_Unity);
        Click(ads.ShowRewarded_Admob_Unity);
        string log = printed.ToString();
        Assert.Contains("BannerView shown", log);
        Assert.Contains("BannerView hidden", log);
        // Split gives one more piece than there are matches, hence the minus 1.
        Assert.Equal(2, log.Split("InterstitialAd OnAdClosed").Length - 1);
        Assert.Contains("RewardBasedVideoAd OnAdRewarded", log);

        // A second AdsManager must not take over. After the frames run, its object is gone and
        // Instance is still the first one.
        GameObject second = new GameObject("AdsManager");
        second.AddComponent<AdsManager>();
        Frames.RunUntilIdle();
        Assert.True(second == null);
        Assert.Same(ads, AdsManager.Instance);
    }

    [Fact]
    public void SoundAndMusicSettingsAreShownSavedAndPlayed()
    {
        string file = Path.GetTempFileName();
        Start(1, 0, () => Utilities.PlayerPrefs.SetBool("AudioEnable", false));
        // The path is set only after Start, because Start sets it back to null. Start's DeleteAll
        // has already loaded the dictionary, so the empty temp file is never parsed. The next Save
        // writes every current value into that file.
        PlayerPrefs.path = file;
        GameAudioSetting settings = Root("Settings").GetComponent<GameAudioSetting>();
        // AudioEnable was saved as false before the scene loaded, so the SFX toggle opens showing
        // off.
        Assert.True(settings.SFXToggle.off.activeSelf);
        Assert.False(settings.SFXToggle.on.activeSelf);
        Click(() => settings.SetMusicEnable(true));
        Assert.True(AudioClipManager.instance.music.isPlaying);
        Click(() => settings.SetMusicEnable(false));
        Assert.False(AudioClipManager.instance.music.isPlaying);
        Click(() => settings.SetSFXEnable(true));
        Assert.True(AudioClipManager.isSound);
        // The file holds the saved prefs, which shows that the settings saved after music was
        // turned off. The serializer writes the entry as "MusicEnable":0.
        Assert.Contains("\"MusicEnable\":0", File.ReadAllText(file));
        File.Delete(file);
    }

    [Fact]
    public void SetVolumeSetsTheMasterVolume()
    {
        GameSetting.SetVolume(0.25f);
        Assert.Equal(0.25f, AudioListener.volume);
        // The volume is static and shared by all tests, so it is put back to 1 afterwards.
        GameSetting.SetVolume(1f);
    }

    [Fact]
    public void GetCoinButtonsFollowTheNetworkWhenTheirPanelOpens()
    {
        Start(1);
        // The device goes offline before the store opens, so the get-coins button is hidden there
        // and in the warning.
        Offline();
        Click(cart.OpenStorePopup);
        Assert.False(cart.btnGetCoins.activeSelf);
        Click(cart.Warning);
        Assert.False(cart.NotEnoughPopup.GetComponent<SetActiveGetCoinEnough>().buttonGetCoin.activeSelf);
        // Carrier data counts as reachable. Once it is set, closing the warning reopens the store
        // and the button shows again, so the network is checked each time the panel opens.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Click(cart.CloseWarning);
        Assert.True(cart.btnGetCoins.activeSelf);
    }

    [Fact]
    public void BirdsFlyAndAreRemoved()
    {
        Start(1);
        Click(BirdFly.instance.FlyGo);
        Assert.True(BirdFly.instance.GetComponent<Animator>().GetBool("fly"));
        // Flying sets the fly flag on both the bird's Animator and the Animator of Effect's
        // bird5Prefab.
        Assert.True(Effect.instance.bird5Prefab.GetComponent<Animator>().GetBool("fly"));
        Click(BirdFly.instance.disableGo);
        Assert.True(BirdFly.instance == null);
        // disableGo removes both the bird instance and Effect's Bird2NewPrefab.
        Assert.True(Effect.instance.Bird2NewPrefab == null);
    }

    [Fact]
    public void TextColourComesFrom0To255Channels()
    {
        Start(1);
        Color colour = Root("Title").GetComponent<Text>().color;
        // The title's colour is given as 0 to 255 channels. Dividing 255, 128 and 0 by 255 gives
        // 1, about 0.502 and 0, with alpha 1.
        Assert.Equal(new[] { 1f, 128f / 255, 0f, 1f }, new[] { colour.r, colour.g, colour.b, colour.a });
    }

    [Fact]
    public void CoinBalanceCallsCountUpAndDown()
    {
        Start(1, 10);
        // AddCoin moves the display up by one at once, from 10 to 11. It reaches 15 only when the
        // queued frames have run.
        cart.AddCoin(5);
        Assert.Equal("11", Coins);
        Frames.RunUntilIdle();
        Assert.Equal("15", Coins);
        // AddCoinReward adds 10, taking the balance from 15 to 25.
        Click(cart.AddCoinReward);
        Assert.Equal("25", Coins);
        // MinusCoin shows and saves the lower balance at once, with no frames run: 25 minus 7 is
        // 18.
        cart.MinusCoin(7);
        Assert.Equal("18", Coins);
        Assert.Equal(18, PlayerPrefs.GetInt("coin"));
    }
}
