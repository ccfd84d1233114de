/*
 * Holds the store's seven booster count labels; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterTextCount : MonoBehaviour
{
    public Text superswapCount;
    public Text rainbowCount;
    public Text dragoneggCount;
    public Text superaimCount;
    public Text antiBadboonCount;
    public Text antiDeathCount;
    public Text antiLaternDrainCount;
}
