/*
 * Makes the last-awakened instance reachable statically; isWaitingCoin is a plain flag.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;

    public bool isWaitingCoin;

    void Awake()
    {
        instance = this;
    }
}
