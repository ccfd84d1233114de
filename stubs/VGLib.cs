// Stand-in for the publisher's SDK (analytics, cross-promotion list, reward settings). Its data comes
// from a JSON file that stands in for the publisher's server (the scene names it in configFile);
// analytics records are printed.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class VGLib : MonoBehaviour
{
    public static VGLib vgLib;

    public string configFile;
    public string packageName;
    public RewardInfo rewardInfo;
    public List<InstallItem> InstallApp;
    public Sprite[] IconInstallAppList;

    public class RewardInfo
    {
        public CoinReward rate_reward;
        public CoinReward video_reward;
    }

    public class CoinReward
    {
        public int coin;
    }

    class Config
    {
        public string packageName;
        public RewardInfo rewardInfo;
        public List<InstallItem> InstallApp;
    }

    void Awake()
    {
        vgLib = this;
        Config config = JsonSerializer.Deserialize<Config>(File.ReadAllText(configFile), new JsonSerializerOptions { IncludeFields = true });
        packageName = config.packageName;
        rewardInfo = config.rewardInfo;
        InstallApp = config.InstallApp;
        int slots = 0;
        foreach (InstallItem app in InstallApp)
        {
            slots = System.Math.Max(slots, app.id + 1);
            // An icon path in the file is taken from beside it.
            if (!app.iconUrl.Contains("://"))
            {
                app.iconUrl = new System.Uri(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(configFile)), app.iconUrl))).AbsoluteUri;
            }
        }
        IconInstallAppList = new Sprite[slots];
    }

    public void AddCoin(int coin)
    {
        if (CartController.cartcontroller != null)
        {
            CartController.cartcontroller.AddCoin(coin);
        }
        else
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + coin);
        }
    }

    public void SendEvent(string label, string category, string action)
    {
        print("Analytics event: " + category + " / " + action + " / " + label);
    }

    public void LogScreen(string screen)
    {
        print("Analytics screen: " + screen);
    }

    // True while an offer remains: the video, the rating not yet taken, or an app not yet installed.
    public bool CheckFreeCoinAvailable()
    {
        if (rewardInfo.video_reward.coin > 0 || (rewardInfo.rate_reward.coin > 0 && !Utilities.PlayerPrefs.GetBool("Rated", false)))
        {
            return true;
        }
        foreach (InstallItem app in InstallApp)
        {
            if (app.coin > 0 && PlayerPrefs.GetInt(CoinManager.KEY_INSTALL + app.installUrl, 0) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
