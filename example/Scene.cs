/*
 * Rebuilds the whole scene for a level. The old roots are destroyed and flushed; then every object
 * is made inactive, its fields are wired, and all roots are switched on together so that no script
 * wakes before its references are set. The shared parts come first: ads, home, tutorial, camera,
 * audio, settings, HUD and the cart with its popups. After them, level 1 adds the birds and title,
 * every other level adds a booster bar, level 2 adds the level-select menu and level 3 adds
 * gameplay. Commands and tests find objects by the names given here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: builds a level's scene in code, wired as the scripts' fields say, the way
/// Unity loads a scene file. Levels: 1 home, 2 level select, 3 play. The tests build theirs here too.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Every top-level object of the current level, in creation order. Load destroys them on the
    /// next load, and Program walks them to find and show objects.
    /// </summary>
    public static List<GameObject> roots = new List<GameObject>();

    public static void Load(int level)
    {
        foreach (GameObject old in roots)
        {
            Object.Destroy(old);
        }
        // Destroy only queues its object, so running frames until idle removes the old scene
        // before the new one is built and a lookup can't find a stale object of the same name.
        Frames.RunUntilIdle();
        roots.Clear();
        // The level number is set before any script of the new scene wakes.
        Application.loadedLevel = level;

        Root("VGLib").AddComponent<VGLib>().configFile = Path.Combine(AppContext.BaseDirectory, "stubs", "vglib.json");
        Root("AdsManager").AddComponent<AdsManager>();
        Root("HomeScene").AddComponent<HomeScene>();
        // The tutorial waits for coins only in level 3.
        Root("Tutorial").AddComponent<TutorialController>().isWaitingCoin = level == 3;
        GameObject camera = Root("Main Camera");
        camera.AddComponent<Camera>();

        GameObject audio = Root("Audio");
        // The manager and the music source it plays sit on the same object.
        audio.AddComponent<AudioClipManager>().music = audio.AddComponent<AudioSource>();
        GameObject settings = Root("Settings");
        GameAudioSetting audioSetting = settings.AddComponent<GameAudioSetting>();
        audioSetting.SFXToggle = Toggle(settings, "SoundToggle");
        audioSetting.MusicToggle = Toggle(settings, "MusicToggle");

        GameObject hud = Root("HUD");
        Text hudCoins = Label(hud, "Coins");
        GameObject freeCoinButton = Child(hud, "FreeCoinButton", true);
        freeCoinButton.AddComponent<Button>();

        GameObject cartObject = Root("Cart");
        CartController cart = cartObject.AddComponent<CartController>();
        cart.btnGetFreeCoin = freeCoinButton;
        cart.coinVideoVL = 5;
        cart.coinVideoCB = 8;

        GameObject store = cart.StorePopup = Popup(cartObject, "StorePopup");
        // The HUD coin label comes first and the store's coin label second.
        cart.coinNumbers = new Text[] { hudCoins, Label(store, "StoreCoins") };
        cart.btnGetCoins = Child(store, "GetCoinsButton", true);
        store.AddComponent<SetActiveGetCoinStore>().buttonGetCoin = cart.btnGetCoins;
        cart.ItemPrices = new Text[7];
        // Makes one price label for each of the first seven BoosterItem values; index 0, for
        // example, gives "RAINBOW price". Later enum values get no label.
        for (int i = 0; i < cart.ItemPrices.Length; i++)
        {
            cart.ItemPrices[i] = Label(store, (Configurations.BoosterItem)i + " price");
        }
        BoosterTextCount counts = cart.boosterTextCount = store.AddComponent<BoosterTextCount>();
        counts.rainbowCount = Label(store, "RAINBOW count");
        counts.superaimCount = Label(store, "SUPERAIM count");
        counts.superswapCount = Label(store, "SUPERSWAP count");
        counts.dragoneggCount = Label(store, "DRAGONEGG count");
        counts.antiBadboonCount = Label(store, "ANTI_BADBOON count");
        counts.antiDeathCount = Label(store, "ANTI_DEATH count");
        counts.antiLaternDrainCount = Label(store, "ANTI_LATERNDRAIN count");

        // Like every popup, this one starts inactive with an Animator. Its buttons and list are
        // active children, so they show when it opens.
        GameObject free = cart.GetFreeCoinPopup = Popup(cartObject, "GetFreeCoinPopup");
        cart.rateApp = Child(free, "RateButton", true).AddComponent<Button>();
        cart.watchVideo = Child(free, "VideoButton", true).AddComponent<Button>();
        cart.installApp = Child(free, "InstallButton", true).AddComponent<Button>();
        GameObject list = Child(free, "AppList", true);
        InstallAppController apps = list.AddComponent<InstallAppController>();
        apps.ListParent = list.transform;
        // The item template is built outside the scene, under a holder that never wakes.
        apps.ItemPrefab = AppItemPrefab();

        cart.NotEnoughPopup = Popup(cartObject, "NotEnoughPopup");
        cart.NotEnoughPopup.AddComponent<SetActiveGetCoinEnough>().buttonGetCoin = Child(cart.NotEnoughPopup, "GetCoinsEnoughButton", true);
        cart._10ExtraPopup = Popup(cartObject, "10ExtraPopup");
        // Seven plain Decor children come before the two labels, so ExtraText is the popup's
        // eighth child and ExtraPrice its ninth.
        for (int i = 0; i < 7; i++)
        {
            Child(cart._10ExtraPopup, "Decor" + i, true);
        }
        Label(cart._10ExtraPopup, "ExtraText");
        cart.txtPrice10Extra = Label(cart._10ExtraPopup, "ExtraPrice");
        cart.ConfirmPopup = Popup(cartObject, "ConfirmPopup");
        cart.BuyCoinPopup = Popup(cartObject, "BuyCoinPopup");
        cart.BuyBoosterPopup = Popup(cartObject, "BuyBoosterPopup");
        cart.icon = Child(cart.BuyBoosterPopup, "BoosterIcon", true).AddComponent<Image>();
        cart.price = Label(cart.BuyBoosterPopup, "BoosterPrice");
        cart.desc = Label(cart.BuyBoosterPopup, "BoosterDesc");
        // WaitPanel is an inactive plain child of Cart, not a popup, so it has no Animator.
        cart.pn = Child(cartObject, "WaitPanel", false);

        if (level == 1)
        {
            GameObject bird = Root("Bird");
            bird.AddComponent<Animator>();
            bird.AddComponent<BirdFly>();
            GameObject birds = Root("Effect");
            Effect effect = birds.AddComponent<Effect>();
            effect.Bird2NewPrefab = Bird(birds, "Bird2");
            effect.bird4Prefab = Bird(birds, "Bird4");
            effect.bird5Prefab = Bird(birds, "Bird5");
            GameObject title = Root("Title");
            UpdateTextColor colour = title.AddComponent<UpdateTextColor>();
            colour.txt = title.AddComponent<Text>();
            colour.txt.text = "Bubble Shooter";
            colour.r = 255;
            colour.g = 128;
        }
        else
        {
            // Any level other than 1 gets the bar, so an unknown level such as 4 gets only the
            // shared parts and the bar.
            GameObject bar = Root("BoosterBar");
            BoosterManager booster = cart.booster = bar.AddComponent<BoosterManager>();
            booster.rainBow = Entry(bar, Configurations.BoosterItem.RAINBOW);
            booster.superAim = Entry(bar, Configurations.BoosterItem.SUPERAIM);
            booster.superSwap = Entry(bar, Configurations.BoosterItem.SUPERSWAP);
            booster.dragonBubble = Entry(bar, Configurations.BoosterItem.DRAGONEGG);
            booster.antiBadboon = Entry(bar, Configurations.BoosterItem.ANTI_BADBOON);
            booster.antiDeath = Entry(bar, Configurations.BoosterItem.ANTI_DEATH);
            booster.antiLaternDrain = Entry(bar, Configurations.BoosterItem.ANTI_LATERNDRAIN);
        }
        if (level == 2)
        {
            // ShowPlayDialog reaches this controller through Camera.main, so it must sit on the
            // camera object.
            LevelSelectController select = cart.levelSelectController = camera.AddComponent<LevelSelectController>();
            // The menu starts hidden inside a LevelSelect root, while its popup is active, so
            // activating the menu alone shows both.
            select.ConfirmPlayMenu = Child(Root("LevelSelect"), "ConfirmPlayMenu", false);
            select.ConfirmPlayPopup = Child(select.ConfirmPlayMenu, "ConfirmPlayPopup", true);
            select.ConfirmPlayPopup.AddComponent<Animator>();
        }
        if (level == 3)
        {
            GameplayController gameplay = Root("Gameplay").AddComponent<GameplayController>();
            gameplay.shootsLeft = 3;
            gameplay.loseMenu = Popup(gameplay.gameObject, "LoseMenu");
            GameManager manager = Root("GameManager").AddComponent<GameManager>();
            manager.targetPanda = 5;
            manager.result = 2;
        }

        // Roots are switched on in creation order, so Awakes run in that order: VGLib first, then
        // AdsManager, HomeScene and so on.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        // Runs the Starts and the first coroutine steps before Load returns.
        Frames.RunUntilIdle();
    }

    /// <summary>
    /// Each root starts inactive and is recorded, so the loop at the end of Load can wake it and
    /// the next Load can destroy it.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        roots.Add(root);
        return root;
    }

    /// <summary>
    /// SetActive comes before SetParent. A child added under an inactive root stays asleep even
    /// when it is active itself, until the root is activated.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active)
    {
        GameObject child = new GameObject(name);
        child.SetActive(active);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static Text Label(GameObject parent, string name)
    {
        return Child(parent, name, true).AddComponent<Text>();
    }

    static GameObject Popup(GameObject parent, string name)
    {
        GameObject popup = Child(parent, name, false);
        popup.AddComponent<Animator>();
        return popup;
    }

    static GameObject Bird(GameObject parent, string name)
    {
        GameObject bird = Child(parent, name, true);
        bird.AddComponent<Animator>();
        return bird;
    }

    /// <summary>
    /// Both On and Off start active; SetToggle later hides one of them.
    /// </summary>
    static CustomToggle Toggle(GameObject parent, string name)
    {
        CustomToggle toggle = Child(parent, name, true).AddComponent<CustomToggle>();
        toggle.on = Child(toggle.gameObject, "On", true);
        toggle.off = Child(toggle.gameObject, "Off", true);
        return toggle;
    }

    /// <summary>
    /// The entry is named by the enum's text, for example "RAINBOW", and holds a "Count" label.
    /// </summary>
    static BoosterItem Entry(GameObject bar, Configurations.BoosterItem item)
    {
        BoosterItem entry = Child(bar, item.ToString(), true).AddComponent<BoosterItem>();
        entry.item = item;
        entry.count = Label(entry.gameObject, "Count");
        return entry;
    }

    // A prefab is an asset, not in the scene: it stays under an inactive holder and never wakes.
    static GameObject AppItemPrefab()
    {
        // The holder is not added to roots, so Load never destroys it and Walk never reaches it;
        // each load builds a new one.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject prefab = Child(prefabs, "InstallAppItem", true);
        InstallAppItem item = prefab.AddComponent<InstallAppItem>();
        item.icon = Child(prefab, "Icon", true).AddComponent<Image>();
        item.appname = Label(prefab, "Name");
        item.description = Label(prefab, "Description");
        item.coin = Label(prefab, "Coin");
        item.Loading = Child(prefab, "Loading", true);
        item.GetButton = Child(prefab, "GetButton", true).AddComponent<Button>();
        return prefab;
    }
}
