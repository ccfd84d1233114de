/*
 * Holds a booster's configuration item together with the price, icon, description and count UI
 * used to display it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterItem : MonoBehaviour {


    public Configurations.BoosterItem item;
    public Text price;
    public Image icon;
    public string desc;
    public Text count; 
}
