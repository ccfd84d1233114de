/*
 * Holds a name, a coin and a description label; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetFreeCoinItem : MonoBehaviour
{
    public Text name;
    public Text coin;
    public Text description;
}
