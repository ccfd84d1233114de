/*
 * Makes the last-awakened instance reachable statically and holds three bird objects.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    public static Effect instance;

    public GameObject Bird2NewPrefab;
    public GameObject bird4Prefab;
    public GameObject bird5Prefab;

    void Awake()
    {
        instance = this;
    }
}
