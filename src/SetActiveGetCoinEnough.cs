/*
 * Each time this object is enabled, it shows the get-coin button only if CartController reports an
 * internet connection.
 */
using UnityEngine;

public class SetActiveGetCoinEnough : MonoBehaviour {

    public GameObject buttonGetCoin;
    void OnEnable()
    {
        if (!CartController.IsInternetConnection())
        {
            buttonGetCoin.SetActive(false);
        }
        else {
            buttonGetCoin.SetActive(true);
        }
    }
}
