/*
 * Tracks shots left and lantern flags. AddExtraShoot goes through the static Instance, so it
 * throws before any controller wakes.
 */
using UnityEngine;

public class GameplayController : MonoBehaviour
{
    public static GameplayController Instance;

    public int shootsLeft;
    // Lanterns: 0 blue, 1 red, 2 yellow, 3 green.
    public bool[] bottleFull = new bool[4];
    public GameObject loseMenu;

    void Awake()
    {
        Instance = this;
    }

    public static void AddExtraShoot(int count)
    {
        Instance.shootsLeft += count;
    }

    public void UpdateBottleStatus(int bottle, bool full)
    {
        // bottle must be 0 to 3, or the array index throws.
        bottleFull[bottle] = full;
    }

    public void ShowLoseMenu()
    {
        loseMenu.SetActive(true);
    }
}
