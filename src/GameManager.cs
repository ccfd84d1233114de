/*
 * Makes the last-awakened instance reachable statically, with two plain integers.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager currentInstance;

    public int targetPanda;
    public int result;

    void Awake()
    {
        currentInstance = this;
    }
}
