/*
 * Each enable rechecks the connection through CartController, showing the get-coin button when
 * online and hiding it when offline.
 */
using UnityEngine;

public class SetActiveGetCoinStore : MonoBehaviour
{

    public GameObject buttonGetCoin;
    void OnEnable()
    {
        if (!CartController.IsInternetConnection())
        {
            buttonGetCoin.SetActive(false);
        }
        else
        {
            buttonGetCoin.SetActive(true);
        }
    }
}
