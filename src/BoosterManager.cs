/*
 * Holds the booster bar's seven entries and a count for each. UpdateBoosterItem writes a count
 * into an entry's label, so a null entry or label throws.
 */
using UnityEngine;

public class BoosterManager : MonoBehaviour
{
    public BoosterItem rainBow;
    public BoosterItem superSwap;
    public BoosterItem superAim;
    public BoosterItem dragonBubble;
    public BoosterItem antiBadboon;
    public BoosterItem antiDeath;
    public BoosterItem antiLaternDrain;

    public int _rainbowCount;
    public int _superAimCount;
    public int _superSwapCount;
    public int _dragonEggCount;
    public int _antiBadboonCount;
    public int _antiDeathCount;
    public int _antiLaternDrainCount;

    public void UpdateBoosterItem(BoosterItem entry, int count)
    {
        entry.count.text = count.ToString();
    }
}
