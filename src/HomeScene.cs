using UnityEngine;
using Configurations;

/// <summary>
/// Present in every level, since the game always starts at home.
/// </summary>
public class HomeScene : MonoBehaviour
{
    public static HomeScene home;

    public State state;

    void Awake()
    {
        home = this;
    }
}
