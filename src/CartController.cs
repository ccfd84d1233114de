/*
 * Runs a Unity coin shop and its popups. The coin balance and booster counts live in PlayerPrefs
 * and are shown in UI text. Coins are spent on boosters, extra shots and lantern fills, and are
 * granted by timed video rewards, rating the app and a one-time tutorial bonus. Which popups open
 * or close depends on Application.loadedLevel (1, 2 or 3). Each transition plays "HideCoinPopup"
 * or "OpenCoinPopup", waits CoinManager.POPUP_DELAY_TIME and then swaps active objects, holding
 * the scene state at DELAY meanwhile. IndexPopup and popupidx record where a warning or free-coin
 * popup was opened from, so the matching close coroutine can return there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Configurations;
using System.Text;
public class CartController : MonoBehaviour
{

    #region VARIABLES

    /// <summary>
    /// Static handle set in Awake; if several instances wake, the last one to run Awake is the one
    /// stored.
    /// </summary>
    public static CartController cartcontroller;

    /// <summary>
    /// Assigned from Camera.main in Warning and ShowFreeCoinPopup when scene index 2 is loaded; the
    /// level-select close paths read ConfirmPlayMenu and NeedUpdateBoosterItem through it.
    /// </summary>
    public LevelSelectController levelSelectController;

    /// <summary>
    /// Records which popup was showing when a warning or free-coin flow began. The close coroutines
    /// branch on it to decide what to reopen: StorePopup or BuyCoins reopen the buy-coins panel,
    /// ExtraPopup leads to the lose menu, and BuyBooster returns to play.
    /// </summary>
    private enum PopupIndex
    {
        StorePopup = 0,
        ExtraPopup = 1,
        StartFromLevelSelect = 2,
        StartFromStorePopupInLevelSelect = 3,
        BuyCoins = 4,

        BuyBooster = 10,
    }

    public Button rateApp;
    public Button watchVideo;
    public Button installApp;
    public GameObject StorePopup;
    public GameObject PopUp;
    public GameObject GetFreeCoinPopup;
    public GameObject NotEnoughPopup;
    public GameObject _10ExtraPopup;
    public GameObject ConfirmPopup;
    public GameObject BuyBoosterPopup;
    public GameObject BuyCoinPopup;
    public GameObject btnGetCoins;
    public GameObject btnGetFreeCoin;

    /// <summary>
    /// Every text in this array gets the same balance string from SetcoinNumber, so each coin
    /// counter on screen stays in step.
    /// </summary>
    public Text[] coinNumbers;
    /// <summary>
    /// Filled by index from CoinManager.BOOSTER_PRICE, so this array must not be longer than that
    /// price table.
    /// </summary>
    public Text[] ItemPrices;

    public GetFreeCoinItem rateAppItem;

    public GetFreeCoinItem vungleItem;

    public GetFreeCoinItem adcolonyItem;
    public GetFreeCoinItem unityAdsItem;

    public BoosterTextCount boosterTextCount;
    public BoosterManager booster;

    public Text txtPrice10Extra;
    /// <summary>
    /// Cached booster counts. SetTextItem reloads them from PlayerPrefs, and BuyItem reads them
    /// right after BuyChecker has refreshed them.
    /// </summary>
    private int rainbowCount;
    private int superAimCount;
    private int superSwapCount;
    private int dragonEggCount;
    private int antiBadboonCount;
    private int antiDeathCount;
    private int antiLaternDrainCount;

    /// <summary>
    /// Booster offered by the buy-booster popup; ShowBuyBoosterPopup sets it and the parameterless
    /// BuyBooster buys it.
    /// </summary>
    public Configurations.BoosterItem item;
    public Image icon;
    public Text price;
    public Text desc;

    public string APPid;
    private float lastTime;
    private float timeRate = 10;


    public Text txt_coinVL;
    public Text txt_coinCB;
    /// <summary>
    /// Coins granted by addCoinAfter and addCoinCB, respectively, once their 1.5 second delay ends.
    /// </summary>
    public int coinVideoVL;
    public int coinVideoCB;
    public GameObject pn;
    public Text nodata;
    /// <summary>
    /// Set by the warning, store and buy-coins openers and read by IELevelSelectCloseWarning,
    /// IEPlayCloseWarning and Play_CloseFreeCoinPopup.
    /// </summary>
    private PopupIndex IndexPopup;
    /// <summary>
    /// Coins credited by the tutorial promotion in ShowBuyBoosterPopup. CloseBuyBoosterPopup takes
    /// them back unless a purchase cleared this to zero first.
    /// </summary>
    private int bonusCoin;
    private bool autocache = true;
    /// <summary>
    /// Shared builder for popup texts; users clear it before appending, so leftover text from an
    /// earlier call never leaks in.
    /// </summary>
    private StringBuilder strBuider = new StringBuilder();
    private bool canClick = true;
    /// <summary>
    /// Index passed to OpenFreeCoinPopup. Values below 3 mean the popup replaced another cart
    /// popup, which is reopened on close; 3 or more close the cart outright, and 4 also reopens the
    /// level play dialog.
    /// </summary>
    private int popupidx = -1;
    /// <summary>
    /// Kept so AddCoin can stop a running count-up before starting a new one; otherwise two loops
    /// would write conflicting numbers to the same labels.
    /// </summary>
    private Coroutine incCoinsRoutine;
    /// <summary>
    /// Kept so waitToDo can cancel a delayed step that has not started yet, leaving only one
    /// pending shop step.
    /// </summary>
    private Coroutine waitToDoRoutine;


    #endregion





    #region UNITY CALLBACKS

    void Awake()
    {
        // Exposes this instance statically so other scripts can reach the cart without a scene
        // lookup.
        cartcontroller = this;
    }

    void Start()
    {
        // The free-coin button is shown only when VGLib reports free coins are available.
        btnGetFreeCoin.SetActive(VGLib.vgLib.CheckFreeCoinAvailable());
        // The balance is always stored under the "coin" key and defaults to 0 for a new player.
        int numberOfCoins = PlayerPrefs.GetInt("coin", 0);
        SetcoinNumber(numberOfCoins);
        SetItemPrices();
        // Runs after the counters are set; it only hides buttons and never turns them back on.
        SetEnableButton();
        SetTextItem();
    }

    #endregion


    /// <summary>
    /// Grants coinVideoVL after a short wait, then deactivates pn, which ShowVideoVungle activated
    /// before starting this coroutine.
    /// </summary>
    IEnumerator addCoinAfter(float t)
    {
        yield return new WaitForSeconds(t);
        AddCoin(coinVideoVL);
        pn.SetActive(false);
    }

    /// <summary>
    /// Same as addCoinAfter, but grants coinVideoCB.
    /// </summary>
    IEnumerator addCoinCB(float t)
    {
        yield return new WaitForSeconds(t);
        AddCoin(coinVideoCB);
        pn.SetActive(false);
    }
    public void ShowVideoVungle()
    {
        // Without a reachable network nothing happens, so no coins are granted offline.
        if (IsInternetConnection())
        {
            pn.SetActive(true);
            StartCoroutine(addCoinAfter(1.5f));
        }
    }

    public void PlayVideo()
    {

        AdsManager.Instance.ShowAdmobRewardedVideo();
        AdsManager.once = true;
        print(1);
    }

    public void ShowVideoCharBoot()
    {
        if (IsInternetConnection())
        {
            pn.SetActive(true);
            StartCoroutine(addCoinCB(1.5f));
        }
    }

    /// <summary>
    /// Builds the label and description of a free-coin entry. "Rate App" uses the rate reward
    /// amount and any other name uses the video reward; for example, a rate reward of 50 gives
    /// "Rate App to get 50 coins".
    /// </summary>
    private void SetFreecoinItemInfo(GetFreeCoinItem item, string name)
    {
        item.name.text = name;
        if (strBuider.Length > 0)
        {
            // Empties the shared builder, which may still hold text from ShowAddExtraBubblePopup.
            strBuider = strBuider.Remove(0, strBuider.Length);
        }
        strBuider.Append(name);
        strBuider.Append(" to get ");
        if (name.Equals("Rate App"))
        {
            strBuider.Append(VGLib.vgLib.rewardInfo.rate_reward.coin.ToString());
            item.coin.text = VGLib.vgLib.rewardInfo.rate_reward.coin.ToString();
        }
        else
        {
            item.coin.text = VGLib.vgLib.rewardInfo.video_reward.coin.ToString();
            strBuider.Append(VGLib.vgLib.rewardInfo.video_reward.coin.ToString());
        }
        strBuider.Append(" coins");
        item.description.text = strBuider.ToString();
    }

    public void SetcoinNumber(int coins)
    {
        for (int count = 0; count < coinNumbers.Length; count++)
        {
            coinNumbers[count].text = coins.ToString();
        }
    }

    /// <summary>
    /// Price i is written to label i, so the label order in the inspector must match the order of
    /// CoinManager.BOOSTER_PRICE.
    /// </summary>
    private void SetItemPrices()
    {
        for (int count = 0; count < ItemPrices.Length; count++)
        {
            ItemPrices[count].text = CoinManager.BOOSTER_PRICE[count].ToString();
        }
    }

    private void SetEnableButton()
    {
        // When online, only the rate button is hidden, and only if "Rated" was stored by
        // GetRewardRateApp. When offline, the whole get-coins button is hidden instead.
        if (IsInternetConnection())
        {
            if (Utilities.PlayerPrefs.GetBool("Rated", false))
            {
                rateApp.gameObject.SetActive(false);
            }
        }
        else
        {
            btnGetCoins.SetActive(false);
        }
    }

    /// <summary>
    /// Saves the new total at once but animates the display: labels first show the old balance,
    /// then IEIncCoins counts up. For example, 100 stored plus 20 saves 120 and shows 101 through
    /// 120 over 2 seconds.
    /// </summary>
    public void AddCoin(int coin)
    {
        int coins = PlayerPrefs.GetInt("coin", 0);
        PlayerPrefs.SetInt("coin", coins + coin);
        SetcoinNumber(coins);
        // Stops an unfinished count-up so it cannot overwrite the labels after the new one starts.
        if (incCoinsRoutine != null)
        {
            StopCoroutine(incCoinsRoutine);
        }
        incCoinsRoutine = StartCoroutine(IEIncCoins(coin, coins));
    }

    //Them du 10 xu cho thuong



    public void AddCoinReward()
    {
        // Adds a fixed 10 coins; the stored balance is updated before any animation runs.
        int coins = PlayerPrefs.GetInt("coin", 0);
        int valueCoin = coins + 10;
        PlayerPrefs.SetInt("coin", valueCoin);

        SetcoinNumber(valueCoin);
        if (incCoinsRoutine != null)
        {
            StopCoroutine(incCoinsRoutine);
        }
        // The count-up starts from the old balance, so with 100 stored the labels go from 110 to
        // 101 and climb back to 110.
        incCoinsRoutine = StartCoroutine(IEIncCoins(10, coins));

        coins = 0;
        valueCoin = 0;
    }

    /// <summary>
    /// Debits without animation and without any balance check; BuyChecker does its own check before
    /// it debits.
    /// </summary>
    public void MinusCoin(int coin)
    {
        int coins = PlayerPrefs.GetInt("coin", 0);
        coins -= coin;
        PlayerPrefs.SetInt("coin", coins);
        SetcoinNumber(coins);
    }

    public void ClosePopup()
    {
        // Acts only in scene index 3. It freezes gameplay with DELAY until the hide animation ends
        // and the cart is deactivated.
        if (Application.loadedLevel == 3)
        {
            CoinManager.action.gameState = State.DELAY;
            StartCoroutine(IEClosePopup());
        }
    }

    private IEnumerator IEClosePopup()
    {
        // The fixed 0.5 second wait below is meant to cover this hide animation before the cart
        // object is turned off.
        StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
        CoinManager.action.gameState = State.PLAYING;
    }

    public void BuyRainbow()
    {
        BuyItem(Configurations.BoosterItem.RAINBOW);
    }

    public void BuySuperAim()
    {
        BuyItem(Configurations.BoosterItem.SUPERAIM);
    }

    public void BuySuperSwap()
    {
        BuyItem(Configurations.BoosterItem.SUPERSWAP);
    }

    public void BuyDragon()
    {
        BuyItem(Configurations.BoosterItem.DRAGONEGG);
    }

    public void BuyAntiBadboon()
    {
        BuyItem(Configurations.BoosterItem.ANTI_BADBOON);
    }

    public void BuyAntiDeath()
    {
        BuyItem(Configurations.BoosterItem.ANTI_DEATH);
    }

    public void BuyAntiLaternDrain()
    {
        BuyItem(Configurations.BoosterItem.ANTI_LATERNDRAIN);
    }

    public void Buy10Extra()
    {
        BuyItem(Configurations.BoosterItem._10EXTRA);
    }

    /// <summary>
    /// Buys the booster last offered by ShowBuyBoosterPopup.
    /// </summary>
    public void BuyBooster()
    {
        BuyItem(item);
    }

    /// <summary>
    /// Overload for a UI component that carries its own booster id in its item field.
    /// </summary>
    public void BuyBooster(BoosterItem bi)
    {
        BuyItem(bi.item);
    }

    /// <summary>
    /// Reloads each booster count from its CoinManager.KEYITEM key (indices 0 to 6) and shows it.
    /// booster may be null when no BoosterManager is assigned, and then only the text counters are
    /// refreshed.
    /// </summary>
    public void SetTextItem()
    {
        superSwapCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[2], 0);
        rainbowCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[0], 0);
        dragonEggCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[3], 0);
        superAimCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[1], 0);
        antiBadboonCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[4], 0);
        antiDeathCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[5], 0);
        antiLaternDrainCount = PlayerPrefs.GetInt(CoinManager.KEYITEM[6], 0);

        boosterTextCount.superswapCount.text = superSwapCount.ToString();
        boosterTextCount.rainbowCount.text = rainbowCount.ToString();
        boosterTextCount.dragoneggCount.text = dragonEggCount.ToString();
        boosterTextCount.superaimCount.text = superAimCount.ToString();
        boosterTextCount.antiBadboonCount.text = antiBadboonCount.ToString();
        boosterTextCount.antiDeathCount.text = antiDeathCount.ToString();
        boosterTextCount.antiLaternDrainCount.text = antiLaternDrainCount.ToString();

        if (booster != null)
        {
            booster.UpdateBoosterItem(booster.rainBow, rainbowCount);
            booster.UpdateBoosterItem(booster.superSwap, superSwapCount);
            booster.UpdateBoosterItem(booster.superAim, superAimCount);
            booster.UpdateBoosterItem(booster.dragonBubble, dragonEggCount);
            booster.UpdateBoosterItem(booster.antiBadboon, antiBadboonCount);
            booster.UpdateBoosterItem(booster.antiDeath, antiDeathCount);
            booster.UpdateBoosterItem(booster.antiLaternDrain, antiLaternDrainCount);
        }
    }

    /// <summary>
    /// Each case pays through BuyChecker first; only on success does it push the new count to the
    /// BoosterManager, apply the effect and send a "Shop" event. A failed check has already opened
    /// the buy-coins popup, so the case just exits.
    /// </summary>
    private void BuyItem(Configurations.BoosterItem item)
    {
        switch (item)
        {
            case Configurations.BoosterItem.RAINBOW:
                // BuyChecker calls SetTextItem on success, so rainbowCount below already holds the
                // incremented count.
                if (BuyChecker(CoinManager.COST_RAINBOW, CoinManager.KEYITEM[0]))
                {
                    if (booster != null)
                    {
                        booster.UpdateBoosterItem(booster.rainBow, rainbowCount);
                        booster._rainbowCount = rainbowCount;
                    }

                    VGLib.vgLib.SendEvent("Buy Item Rainbow", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.SUPERAIM:
                if (BuyChecker(CoinManager.COST_SUPERAIM, CoinManager.KEYITEM[1]))
                {
                    if (booster != null)
                    {
                        booster.UpdateBoosterItem(booster.superAim, superAimCount);
                        booster._superAimCount = superAimCount;
                    }
                    VGLib.vgLib.SendEvent("Buy Item Superaim", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.SUPERSWAP:
                if (BuyChecker(CoinManager.COST_SUPERSWAP, CoinManager.KEYITEM[2]))
                {
                    PlayerPrefs.SetInt(CoinManager.KEYITEM[2], superSwapCount);
                    if (booster != null)
                    {
                        booster.UpdateBoosterItem(booster.superSwap, superSwapCount);
                        booster._superSwapCount = superSwapCount;
                    }
                    VGLib.vgLib.SendEvent("Buy Item Superswap", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.DRAGONEGG:
                if (BuyChecker(CoinManager.COST_DRAGONEGG, CoinManager.KEYITEM[3]))
                {
                    if (booster != null)
                    {
                        booster.UpdateBoosterItem(booster.dragonBubble, dragonEggCount);
                        booster._dragonEggCount = dragonEggCount;
                    }
                    VGLib.vgLib.SendEvent("Buy Item Dragon", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.ANTI_BADBOON:
                if (BuyChecker(CoinManager.COST_ANTI_BADBOON, CoinManager.KEYITEM[4]))
                {
                    if (booster != null)
                    {
                        booster.UpdateBoosterItem(booster.antiBadboon, antiBadboonCount);
                        booster._antiBadboonCount = antiBadboonCount;
                    }
                    VGLib.vgLib.SendEvent("Buy Item AntiBadboon", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.ANTI_DEATH:
                if (BuyChecker(CoinManager.COST_ANTI_DEATH, CoinManager.KEYITEM[5]))
                {
                    if (booster != null)
                    {
                        booster.UpdateBoosterItem(booster.antiDeath, antiDeathCount);
                        booster._antiDeathCount = antiDeathCount;
                    }
                    VGLib.vgLib.SendEvent("Buy Item AntiDeath", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.ANTI_LATERNDRAIN:
                if (BuyChecker(CoinManager.COST_ANTI_LATERNDRAIN, CoinManager.KEYITEM[6]))
                {
                    if (booster != null)
                    {
                        booster.UpdateBoosterItem(booster.antiLaternDrain, antiLaternDrainCount);
                        booster._antiLaternDrainCount = antiLaternDrainCount;
                    }
                    VGLib.vgLib.SendEvent("Buy Item AntiLaternDrain", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem._10EXTRA:
                // This purchase gives 10 extra shots right away and then swaps the extra-bubble
                // popup for the confirm popup.
                if (BuyChecker(CoinManager.COST_10EXTRA, CoinManager.KEYITEM[7]))
                {
                    GameplayController.AddExtraShoot(10);
                    //Close Popup
                    StartCoroutine(OpenConfirmPopup());
                    VGLib.vgLib.SendEvent("Buy Item 10 Extral Bubbles", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.LANDTERNFILL_BLUE:
                // Lantern fills pass KEYITEM[7] like the 10-extra case. Their effect is
                // UpdateBottleStatus on bottle 0 to 3 (blue, red, yellow, green), and they close
                // the booster popup with true so that no promotion bonus is taken back.
                if (BuyChecker(CoinManager.COST_BLUE_LANTERN, CoinManager.KEYITEM[7]))
                {
                    GameplayController.Instance.UpdateBottleStatus(0, true);
                    CloseBuyBoosterPopup(true);
                    VGLib.vgLib.SendEvent("Buy Item Blue Landtern Fill", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.LANDTERNFILL_RED:
                if (BuyChecker(CoinManager.COST_RED_LANTERN, CoinManager.KEYITEM[7]))
                {
                    GameplayController.Instance.UpdateBottleStatus(1, true);
                    CloseBuyBoosterPopup(true);
                    VGLib.vgLib.SendEvent("Buy Item Red Landtern Fill", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.LANDTERNFILL_YELLOW:
                if (BuyChecker(CoinManager.COST_YELLOW_LANTERN, CoinManager.KEYITEM[7]))
                {
                    GameplayController.Instance.UpdateBottleStatus(2, true);
                    CloseBuyBoosterPopup(true);
                    VGLib.vgLib.SendEvent("Buy Item Yellow Landtern Fill", "Shop", "Buy Item");
                }
                break;
            case Configurations.BoosterItem.LANDTERNFILL_GREEN:
                if (BuyChecker(CoinManager.COST_GREEN_LANTERN, CoinManager.KEYITEM[7]))
                {
                    GameplayController.Instance.UpdateBottleStatus(3, true);
                    CloseBuyBoosterPopup(true);
                    VGLib.vgLib.SendEvent("Buy Item Green Landtern Fill", "Shop", "Buy Item");
                }
                break;
        }
    }

    /// <summary>
    /// Returns false and opens the buy-coins popup (index 2, which hides the store) when the
    /// balance is short. For example, cost 50 with 30 coins leaves 30 and returns false, while 80
    /// coins drop to 30 and the item count rises by one.
    /// </summary>
    private bool BuyChecker(int itemCost, string keyItem)
    {
        int totalCoins = PlayerPrefs.GetInt("coin", 0);
        if (totalCoins < itemCost)
        {
            SetcoinNumber(totalCoins);
            OpenBuyCoinsPopup(2);
            return false;
        }

        totalCoins -= itemCost;
        // Clearing the promotion bonus here makes a purchase keep the tutorial coins;
        // CloseBuyBoosterPopup only takes them back while bonusCoin is still above zero.
        bonusCoin = 0;
        PlayerPrefs.SetInt("coin", totalCoins);
        SetcoinNumber(totalCoins);
        // The key "none" means the purchase debits coins but adds nothing to an item count.
        if (keyItem != "none")
        {
            int itemCount = PlayerPrefs.GetInt(keyItem, 0);
            PlayerPrefs.SetInt(keyItem, itemCount + 1);        //So booster user co them 1
            SetTextItem();
        }

        return true;
    }

    /// <summary>
    /// Shows the not-enough-coins warning using the coroutine for the loaded scene index; for any
    /// other index, nothing happens.
    /// </summary>
    public void Warning()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(IEWarning());
        }
        else if (Application.loadedLevel == 2)
        {
            gameObject.SetActive(true);
            levelSelectController = Camera.main.GetComponent<LevelSelectController>();
            // Moves the cart to the camera's height so the popup appears in the current view of
            // the scrolled level-select screen.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, Camera.main.transform.position.y, gameObject.transform.position.z);
            StartCoroutine(IELevelWarning());

        }
        else if (Application.loadedLevel == 3)
        {
            StartCoroutine(IEPlayWarning());
        }
    }

    /// <summary>
    /// Hides the store, swaps in the warning, then waits once more before setting WARNING so input
    /// stays blocked until the popup has appeared.
    /// </summary>
    private IEnumerator IEWarning()
    {
        HomeScene.home.state = State.DELAY;
        StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        StorePopup.SetActive(false);
        NotEnoughPopup.SetActive(true);
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        HomeScene.home.state = State.WARNING;
    }

    private IEnumerator IELevelWarning()
    {
        HomeScene.home.state = State.DELAY;
        // Records whether the warning replaced the store or the confirm-play dialog, so
        // IELevelSelectCloseWarning can reopen the right one.
        if (StorePopup.activeSelf)
        {
            IndexPopup = PopupIndex.StartFromStorePopupInLevelSelect;
            StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
        }
        else
        {
            IndexPopup = PopupIndex.StartFromLevelSelect;
            levelSelectController.ConfirmPlayPopup.GetComponent<Animator>().Play("HideCoinPopup");
        }
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        // Checked again after the wait because either popup may still be active; any that are open
        // are closed before the warning appears.
        if (StorePopup.activeSelf)
        {
            StorePopup.SetActive(false);
        }
        if (levelSelectController.ConfirmPlayMenu.activeSelf)
        {
            levelSelectController.ConfirmPlayMenu.SetActive(false);
        }
        NotEnoughPopup.SetActive(true);
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        HomeScene.home.state = State.WARNING;
    }

    private IEnumerator IEPlayWarning()
    {
        CoinManager.action.gameState = State.DELAY;
        // Only the first active popup, in the order store, extra bubbles, buy booster, is recorded
        // and hidden. If none is active, IndexPopup keeps its previous value.
        if (StorePopup.activeSelf)
        {
            IndexPopup = PopupIndex.StorePopup;
            StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
        }
        else if (_10ExtraPopup.activeSelf)
        {
            IndexPopup = PopupIndex.ExtraPopup;
            _10ExtraPopup.GetComponent<Animator>().Play("HideCoinPopup");
        }
        else if (BuyBoosterPopup.activeSelf)
        {
            IndexPopup = PopupIndex.BuyBooster;
            BuyBoosterPopup.GetComponent<Animator>().Play("HideCoinPopup");
        }

        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        if (StorePopup.activeSelf)
        {
            StorePopup.SetActive(false);
        }
        else if (_10ExtraPopup.activeSelf)
        {
            _10ExtraPopup.SetActive(false);
        }
        else if (BuyBoosterPopup.activeSelf)
        {
            BuyBoosterPopup.SetActive(false);
        }
        NotEnoughPopup.SetActive(true);
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        CoinManager.action.gameState = State.WARNING;
    }

    /// <summary>
    /// Closes the warning with the coroutine for the loaded scene index, each of which returns to
    /// the popup recorded when the warning opened.
    /// </summary>
    public void CloseWarning()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(IECloseWarning());
        }
        else if (Application.loadedLevel == 2)
        {
            StartCoroutine(IELevelSelectCloseWarning());
        }
        else if (Application.loadedLevel == 3)
        {
            StartCoroutine(IEPlayCloseWarning());
        }
    }

    /// <summary>
    /// Restores the store after the warning; SHOPPING is set only after the second delay.
    /// </summary>
    private IEnumerator IECloseWarning()
    {
        HomeScene.home.state = State.DELAY;
        NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        NotEnoughPopup.SetActive(false);
        StorePopup.SetActive(true);
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        HomeScene.home.state = State.SHOPPING;
    }

    private IEnumerator IELevelSelectCloseWarning()
    {
        HomeScene.home.state = State.DELAY;
        NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        NotEnoughPopup.SetActive(false);
        // Coming from the store, the store is reopened and gameplay state moves to SHOPPING.
        // Coming from the confirm dialog, the cart closes and the dialog returns. Either way the
        // home state ends as SHOPPING.
        if (IndexPopup == PopupIndex.StartFromStorePopupInLevelSelect)
        {
            StorePopup.SetActive(true);
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
            CoinManager.action.gameState = State.SHOPPING;
        }
        else if (IndexPopup == PopupIndex.StartFromLevelSelect)
        {
            gameObject.SetActive(false);
            levelSelectController.ConfirmPlayMenu.SetActive(true);
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        }
        HomeScene.home.state = State.SHOPPING;
    }

    private IEnumerator IEPlayCloseWarning()
    {
        CoinManager.action.gameState = State.DELAY;
        NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        NotEnoughPopup.SetActive(false);
        if (IndexPopup == PopupIndex.StorePopup)
        {
            StorePopup.SetActive(true);
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
            CoinManager.action.gameState = State.SHOPPING;
        }
        else if (IndexPopup == PopupIndex.ExtraPopup)
        {
            // The player declined extra bubbles and had too few coins, so the lose menu follows
            // after one more delay.
            StartCoroutine(StartAnnounceDefeated(CoinManager.POPUP_DELAY_TIME));
        }
        else if (IndexPopup == PopupIndex.BuyBooster)
        {
            gameObject.SetActive(false);
            CoinManager.action.gameState = State.PLAYING;
        }
    }

    /// <summary>
    /// Index 1 hides the warning first, index 2 hides the store first, and any other index opens
    /// the buy-coins panel without hiding anything.
    /// </summary>
    public void OpenBuyCoinsPopup(int popupIndex)
    {
        gameObject.SetActive(true);
        StartCoroutine(ShowBuyCoinsPopup(Application.loadedLevel, popupIndex));
        VGLib.vgLib.LogScreen("Get Coins Screen");
    }

    private IEnumerator ShowBuyCoinsPopup(int sceneOrder, int popIndex)
    {
        CoinManager.action.gameState = State.DELAY;

        if (popIndex == 1)
        {
            NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
            NotEnoughPopup.SetActive(false);
        }
        else if (popIndex == 2)
        {
            StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
            StorePopup.SetActive(false);
        }

        // Set so that Play_CloseFreeCoinPopup returns here if the free-coin popup is opened from
        // this panel.
        IndexPopup = PopupIndex.BuyCoins;
        BuyCoinPopup.SetActive(true);
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        CoinManager.action.gameState = State.BUYCOINS;
    }

    public void CloseBuyCoinsPopup()
    {
        StartCoroutine(HideBuyCoinsPopup(Application.loadedLevel));
    }

    private IEnumerator HideBuyCoinsPopup(int scene)
    {

        // In scene index 2, closing the buy-coins panel closes the whole cart; in other scenes it
        // goes back to the store.
        if (scene == 2)
        {
            BuyCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
            BuyCoinPopup.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            BuyCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
            BuyCoinPopup.SetActive(false);
            StorePopup.SetActive(true);
        }
    }

    /// <summary>
    /// Buttons are refreshed before the popup shows, in case the network state changed. popupidx is
    /// stored so the close coroutine knows where to return.
    /// </summary>
    public void OpenFreeCoinPopup(int popupindex)
    {
        SetEnableButton();
        gameObject.SetActive(true);
        popupidx = popupindex;
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(Home_OpenFreeCoinPopup(popupindex));
        }
        else if (Application.loadedLevel == 2 || Application.loadedLevel == 3)
        {
            StartCoroutine(Play_OpenFreeCoinPopup(popupindex));
        }
        VGLib.vgLib.LogScreen("Get Free Coins Screen");
    }

    private IEnumerator Home_OpenFreeCoinPopup(int popupindex)
    {
        HomeScene.home.state = State.DELAY;
        // Indices 1 and 2 play hide animations for the popups they replace and wait for them.
        // Index 3 or more skips the wait and shows the free-coin popup at once.
        if (popupindex < 3)
        {
            if (popupindex == 1)
            {
                NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
            }
            else if (popupindex == 2)
            {
                // Only active popups are animated, since the store or the warning may be open at
                // this point.
                if (StorePopup.activeSelf)
                {
                    StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
                }
                if (NotEnoughPopup.activeSelf)
                {
                    NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
                }
            }
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        }
        if (popupindex == 1)
        {
            NotEnoughPopup.SetActive(false);
        }
        else if (popupindex == 2)
        {
            if (StorePopup.activeSelf)
            {
                StorePopup.SetActive(false);
            }
            if (NotEnoughPopup.activeSelf)
            {
                NotEnoughPopup.SetActive(false);
            }
            // The buy-coins panel may also be open on the home scene; it is hidden with its own
            // extra delay.
            if (BuyCoinPopup.activeSelf)
            {
                BuyCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
                yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
                BuyCoinPopup.SetActive(false);
            }
        }
        GetFreeCoinPopup.SetActive(true);
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        HomeScene.home.state = State.GETFREECOIN;
    }

    /// <summary>
    /// Gameplay-state version of Home_OpenFreeCoinPopup, used for scene indices 2 and 3. Here index
    /// 2 means the buy-coins panel was open, rather than the store.
    /// </summary>
    private IEnumerator Play_OpenFreeCoinPopup(int popupindex)
    {
        CoinManager.action.gameState = State.DELAY;
        if (popupindex < 3)
        {
            if (popupindex == 1)
            {
                NotEnoughPopup.GetComponent<Animator>().Play("HideCoinPopup");
            }
            else if (popupindex == 2)
            {
                BuyCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
            }
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        }
        if (popupindex == 1)
        {
            NotEnoughPopup.SetActive(false);
        }
        else if (popupindex == 2)
        {
            BuyCoinPopup.SetActive(false);
        }

        GetFreeCoinPopup.SetActive(true);
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        CoinManager.action.gameState = State.GETFREECOIN;
    }

    /// <summary>
    /// Chooses the close coroutine by scene index; popupidx decides where it returns once the
    /// animation ends.
    /// </summary>
    public void CloseFreeCoinPopup()
    {
        if (Application.loadedLevel == 1)
        {
            StartCoroutine(Home_CloseFreeCoinPopup());
        }
        else if (Application.loadedLevel == 2 || Application.loadedLevel == 3)
        {
            StartCoroutine(Play_CloseFreeCoinPopup());
        }

        System.GC.Collect();
    }

    private IEnumerator Home_CloseFreeCoinPopup()
    {
        HomeScene.home.state = State.DELAY;
        GetFreeCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        // popupidx is read after the wait, so a value set by HideFreeCoinPopup just after this
        // coroutine starts still takes effect.
        if (popupidx < 3)
        {
            GetFreeCoinPopup.SetActive(false);
            BuyCoinPopup.SetActive(true);
            yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
            HomeScene.home.state = State.SHOPPING;
        }
        else
        {
            HomeScene.home.state = State.NOTHING;
            gameObject.SetActive(false);
        }

    }

    private IEnumerator Play_CloseFreeCoinPopup()
    {
        CoinManager.action.gameState = State.DELAY;
        GetFreeCoinPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        GetFreeCoinPopup.SetActive(false);
        if (popupidx < 3)
        {
            // IndexPopup records where the flow began; opening from the store or the buy-coins
            // panel returns to the buy-coins panel.
            if ((IndexPopup == PopupIndex.BuyCoins) || (IndexPopup == PopupIndex.StorePopup))
            {
                BuyCoinPopup.SetActive(true);
                yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
                CoinManager.action.gameState = State.BUYCOINS;
            }
            else if (IndexPopup == PopupIndex.ExtraPopup)
            {
                StartCoroutine(StartAnnounceDefeated(CoinManager.POPUP_DELAY_TIME));
            }
            else if (IndexPopup == PopupIndex.StartFromLevelSelect)
            {
                gameObject.SetActive(false);
                // Cleared before reopening the play dialog, as the flag is named, so the booster
                // items are not refreshed again when it opens.
                levelSelectController.NeedUpdateBoosterItem = false;
                LevelSelectController.ShowPlayDialog(LevelSelectController.LastVisit);
            }
            else if (IndexPopup == PopupIndex.BuyBooster)
            {
                gameObject.SetActive(false);
                CoinManager.action.gameState = State.PLAYING;
            }
        }
        else
        {
            gameObject.SetActive(false);
            // Index 4 comes from level select and returns to its play dialog. Other standalone
            // indices just close the cart.
            if (popupidx == 4)
            {
                levelSelectController.NeedUpdateBoosterItem = false;
                LevelSelectController.ShowPlayDialog(LevelSelectController.LastVisit);
            }
        }
    }

    /// <summary>
    /// Counts the labels up one coin at a time every 0.1 seconds. For example, coins 5 from start
    /// 100 shows 101 to 105 over 0.5 seconds; coins 0 or less shows nothing.
    /// </summary>
    private IEnumerator IEIncCoins(int coins, int start)
    {
        for (int count = 0; count < coins; count++)
        {
            start++;
            SetcoinNumber(start);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Opens the app's store page, grants the rate reward through VGLib and persists "Rated", which
    /// SetEnableButton later reads to hide the button. The event label depends on the scene and is
    /// empty for any other scene index.
    /// </summary>
    public void GetRewardRateApp()
    {
        if (IsInternetConnection())
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + VGLib.vgLib.packageName);
            VGLib.vgLib.AddCoin(VGLib.vgLib.rewardInfo.rate_reward.coin);
            Utilities.PlayerPrefs.SetBool("Rated", true);
            // Flushing writes the flag right away instead of waiting for a later save.
            Utilities.PlayerPrefs.Flush();
            rateApp.interactable = false;
            string screen = string.Empty;
            if (Application.loadedLevel == 1)
            {
                screen = "Home Rating";
            }
            else if (Application.loadedLevel == 2)
            {
                screen = "Level Rating";
            }
            else if (Application.loadedLevel == 3)
            {
                screen = "Game Play Rating";
            }
            VGLib.vgLib.SendEvent(screen, "Rating", "Click");
        }
    }

    /// <summary>
    /// Opens the same store page as GetRewardRateApp but grants nothing and sends no event.
    /// </summary>
    public void GetRate2()
    {
        if (IsInternetConnection())
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + VGLib.vgLib.packageName);
            string screen = string.Empty;
            if (Application.loadedLevel == 1)
            {
                screen = "Home Rating";
            }
            else if (Application.loadedLevel == 2)
            {
                screen = "Level Rating";
            }
            else if (Application.loadedLevel == 3)
            {
                screen = "Game Play Rating";
            }
        }
    }

    /// <summary>
    /// Static, so other scripts can call it without an instance. Any reachability other than the
    /// two network types, that is NotReachable, counts as offline.
    /// </summary>
    public static bool IsInternetConnection()
    {
		bool internet = false;
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
            || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            internet = true;
        }
        return internet;
    }

    /// <summary>
    /// Shows the store immediately but sets SHOPPING only after the delay. Free coins are hidden so
    /// only the store is visible.
    /// </summary>
    public void OpenStorePopup()
    {
        if (Application.loadedLevel == 2)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, Camera.main.transform.position.y, gameObject.transform.position.z);
        }
        HomeScene.home.state = State.DELAY;
        IndexPopup = PopupIndex.StorePopup;
        gameObject.SetActive(true);
        StorePopup.SetActive(true);
        GetFreeCoinPopup.SetActive(false);
        // If CloseStorePopup is called before this delay ends, its waitToDo cancels this step, so
        // SHOPPING is never set.
        waitToDo(CoinManager.POPUP_DELAY_TIME, IEOpenShop());
        VGLib.vgLib.LogScreen("Shop Screen");
    }

    /// <summary>
    /// The cart is deactivated only after the hide animation's delay, in IECloseShop.
    /// </summary>
    public void CloseStorePopup()
    {
        StorePopup.GetComponent<Animator>().Play("HideCoinPopup");
        waitToDo(CoinManager.POPUP_DELAY_TIME, IECloseShop());
    }

    /// <summary>
    /// Default index 3 makes the free-coin popup standalone, so closing it closes the cart instead
    /// of returning to another popup.
    /// </summary>
    public void ShowFreeCoinPopup(int indx = 3)
    {
        if (Application.loadedLevel == 2)
        {
            levelSelectController = Camera.main.GetComponent<LevelSelectController>();
        }
        gameObject.SetActive(true);
        StorePopup.SetActive(false);
        OpenFreeCoinPopup(indx);
    }

    public void HideFreeCoinPopup()
    {
        CloseFreeCoinPopup();
        // The close coroutine turns the cart off after the animation; doing it here would stop it.
        popupidx = 3;
    }

    private IEnumerator IEOpenShop()
    {
        HomeScene.home.state = State.SHOPPING;
        yield break;
    }

    private IEnumerator IECloseShop()
    {
        HomeScene.home.state = State.NOTHING;
        StorePopup.SetActive(false);
        gameObject.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Runs nextstep after delayTime. A pending call is stopped first, so only the latest delayed
    /// step survives. A step that has already started runs as its own coroutine and is not stopped.
    /// </summary>
    public void waitToDo(float delayTime, IEnumerator nextstep)
    {
        if (waitToDoRoutine != null)
        {
            StopCoroutine(waitToDoRoutine);
        }
        waitToDoRoutine = StartCoroutine(waitToDo2(delayTime, nextstep));

    }

    private IEnumerator waitToDo2(float delayTime, IEnumerator nextstep)
    {
        yield return new WaitForSeconds(delayTime);
        StartCoroutine(nextstep);

    }

    /// <summary>
    /// Deactivates the cart before asking GameplayController for the lose menu, so the two popups
    /// never show together.
    /// </summary>
    private IEnumerator StartAnnounceDefeated(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        gameObject.SetActive(false);
        GameplayController.Instance.ShowLoseMenu();
    }

    public void CloseAddExtraBubble()
    {
        StartCoroutine(Play_CloseAddExtraBubble());
    }

    /// <summary>
    /// Public so it can also be started from elsewhere; after the hide animation it turns off the
    /// extra-bubble popup and the cart.
    /// </summary>
    public IEnumerator Play_CloseAddExtraBubble()
    {
        _10ExtraPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        _10ExtraPopup.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Follows a successful 10-extra purchase: the offer popup is replaced by the confirm popup,
    /// which CloseConfirmPopup dismisses later.
    /// </summary>
    private IEnumerator OpenConfirmPopup()
    {
        _10ExtraPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        _10ExtraPopup.SetActive(false);
        ConfirmPopup.SetActive(true);
        ConfirmPopup.GetComponent<Animator>().Play("OpenCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
    }

    public void CloseConfirmPopup()
    {
        StartCoroutine(Play_CloseConfirmPopup());
    }

    private IEnumerator Play_CloseConfirmPopup()
    {
        ConfirmPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        ConfirmPopup.SetActive(false);
        gameObject.SetActive(false);
    }

	public void ShowAddExtraBubblePopup()
    {
        // Counts how many are still needed to win. For example, 1 gives "The only 1 pet to save"
        // and "save it", while 3 gives "pets" and "them".
        int remainToPandaToWin = GameManager.currentInstance.targetPanda - GameManager.currentInstance.result;
        StringBuilder stringTemp = new StringBuilder();
        if (strBuider.Length > 0)
        {
            strBuider = strBuider.Remove(0, strBuider.Length);
        }
        strBuider.Append("The only ");
        strBuider.Append(remainToPandaToWin);
        if (remainToPandaToWin <= 1)
        {
            strBuider.Append(" pet");
            stringTemp.Append("it");
        }
        else
        {
            strBuider.Append(" pets");
            stringTemp.Append("them");
        }
        strBuider.Append(" to save\r\nGet 10 bubbles to save ");
        strBuider.Append(stringTemp.ToString());
        gameObject.SetActive(true);
        StorePopup.SetActive(false);
        _10ExtraPopup.SetActive(true);
        // The message is written into child 7 of the popup, so this depends on the child order in
        // the popup's hierarchy.
        _10ExtraPopup.transform.GetChild(7).GetComponent<Text>().text = strBuider.ToString();
        // The builder is cleared again and reused for the price label, such as "Buy 30".
        strBuider = strBuider.Remove(0, strBuider.Length);
        strBuider.Append("Buy ");
        strBuider.Append(CoinManager.COST_10EXTRA);
        txtPrice10Extra.text = strBuider.ToString();
        StartCoroutine(Play_OpenAddExtraBubblePopup());
    }

    private IEnumerator Play_OpenAddExtraBubblePopup()
    {
        _10ExtraPopup.GetComponent<Animator>().Play("OpenCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
    }

    public void ShowBuyBoosterPopup(Configurations.BoosterItem _item, int _price, Sprite _icon, string _desc)
    {
        // In the tutorial's coin-waiting step, a player who has never had the promotion is
        // credited with the booster price. bonusCoin stores that amount so closing without buying
        // can take it back. The "Promotion" flag stays set either way, so the bonus is granted
        // only once.
        if (TutorialController.instance.isWaitingCoin)
        {
            int totalCoins = PlayerPrefs.GetInt("coin", 0);
            int promotion = PlayerPrefs.GetInt("Promotion", 0);
            if (promotion == 0)
            {
                totalCoins += _price;
                promotion = 1;
                bonusCoin = _price;
                PlayerPrefs.SetInt("Promotion", promotion);
                PlayerPrefs.SetInt("coin", totalCoins);
            }
        }
        // Cleared unconditionally so that reopening the popup never credits again within the same
        // tutorial step.
        TutorialController.instance.isWaitingCoin = false;
        item = _item;
        price.text = _price.ToString();
        icon.sprite = _icon;
        desc.text = _desc;
        gameObject.SetActive(true);
        StorePopup.SetActive(false);
        BuyBoosterPopup.SetActive(true);
        StartCoroutine(Play_OpenBuyBoosterPopup());
    }

    private IEnumerator Play_OpenBuyBoosterPopup()
    {
        if (Application.loadedLevel == 2)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, Camera.main.transform.position.y, gameObject.transform.position.z);
        }
        BuyBoosterPopup.GetComponent<Animator>().Play("OpenCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
    }

    /// <summary>
    /// Pass true from a purchase path. Passing false with a pending bonus takes the promotion coins
    /// back; for example, 5 coins plus a 30 bonus drops back to 5.
    /// </summary>
    public void CloseBuyBoosterPopup(bool isInnsideBuyItemMethod)
    {
        if (!isInnsideBuyItemMethod && bonusCoin > 0)
        {
            int totalCoins = PlayerPrefs.GetInt("coin", 0);
            totalCoins -= bonusCoin;
            SetcoinNumber(totalCoins);
            PlayerPrefs.SetInt("coin", totalCoins);
        }
        bonusCoin = 0;
        StartCoroutine(Play_CloseBuyBoosterPopup());
    }

    private IEnumerator Play_CloseBuyBoosterPopup()
    {
        BuyBoosterPopup.GetComponent<Animator>().Play("HideCoinPopup");
        yield return new WaitForSeconds(CoinManager.POPUP_DELAY_TIME);
        BuyBoosterPopup.SetActive(false);
        gameObject.SetActive(false);
        // In scene index 2, the level play dialog is reopened for the last visited level once the
        // popup has closed.
        if (Application.loadedLevel == 2)
        {
            LevelSelectController.ShowPlayDialog(LevelSelectController.LastVisit);
        }
    }
}
