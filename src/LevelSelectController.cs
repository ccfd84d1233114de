using UnityEngine;

/// <summary>
/// Sits on the main camera of the level select scene.
/// </summary>
public class LevelSelectController : MonoBehaviour
{
    public static int LastVisit;

    public GameObject ConfirmPlayMenu;
    public GameObject ConfirmPlayPopup;
    public bool NeedUpdateBoosterItem;

    public static void ShowPlayDialog(int level)
    {
        LastVisit = level;
        Camera.main.GetComponent<LevelSelectController>().ConfirmPlayMenu.SetActive(true);
    }
}
