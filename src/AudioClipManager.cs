/*
 * Makes the last-awakened instance reachable statically and plays or pauses its music source;
 * isSound and isMusic start true.
 */
using UnityEngine;

public class AudioClipManager : MonoBehaviour
{
    public static AudioClipManager instance;
    public static bool isSound = true;
    public static bool isMusic = true;

    public AudioSource music;

    void Awake()
    {
        instance = this;
    }

    public void Play()
    {
        music.Play();
    }

    public void Pause()
    {
        music.Pause();
    }
}
