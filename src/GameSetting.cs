/*
 * A plain class, not a component. SetVolume sets the global AudioListener volume, where 0 is
 * silent and 1 is full volume.
 */
using UnityEngine;


public class GameSetting 
{
   public GameObject PlayPopup;

    public static void SetVolume(float f)
    {
        AudioListener.volume = f;
    }

    public static void DisableOutOfBound()
    {

    }

    public static void ShowPlayPopup(int level, int star = 0, int hiscore = 0)
    {

    }
}
