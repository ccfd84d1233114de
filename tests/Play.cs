using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (singletons, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a level with the example's scene code, after a reset, and clicks as a player would.
/// </summary>
public abstract class Play
{
    protected CartController cart;
    protected StringWriter printed = new StringWriter();

    protected void Start(int level, int coins = 0, Action prefs = null)
    {
        PlayerPrefs.path = null;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("coin", coins);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        prefs?.Invoke();
        CoinManager.action.gameState = Configurations.State.NOTHING;
        Console.SetOut(printed);
        Scene.Load(level);
        cart = CartController.cartcontroller;
    }

    protected void Click(Action click)
    {
        click();
        Frames.RunUntilIdle();
    }

    protected static void Offline()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
    }

    protected string Coins
    {
        get { return cart.coinNumbers[0].text; }
    }

    protected static GameObject Root(string name)
    {
        return Scene.roots.Find(root => root.name == name);
    }
}
