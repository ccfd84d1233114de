/*
 * Loads and saves the sound-effect and music preferences and applies them to AudioClipManager.
 * Each time the object is enabled it reads both flags from PlayerPrefs, defaulting to true, and
 * updates whichever toggles are assigned. Each setter writes its value and flushes immediately.
 */
using UnityEngine;

public class GameAudioSetting : MonoBehaviour
{
    public static GameAudioSetting instance;
	public static bool SoundEnabling = true;
	public static bool MusicEnabling = true;

	public CustomToggle	SFXToggle;
	public CustomToggle MusicToggle;

	void Awake()
	{
	}

	void OnEnable()
	{
        SoundEnabling = Utilities.PlayerPrefs.GetBool ("AudioEnable", true);
		MusicEnabling = Utilities.PlayerPrefs.GetBool ("MusicEnable", true);
		
		if ( SFXToggle != null )
			SFXToggle.SetToggle (SoundEnabling);
		
		if( MusicToggle != null )
			MusicToggle.SetToggle (MusicEnabling);
    }

	public void SetSFXEnable( bool enable )
	{
		AudioClipManager.isSound = enable;
		Utilities.PlayerPrefs.SetBool ( "AudioEnable" , enable );
		Utilities.PlayerPrefs.Flush ();
	}

	public void SetMusicEnable( bool enable )
	{
		// Music is paused or resumed only when an AudioClipManager instance exists, but the
		// preference is saved either way.
		if ( AudioClipManager.instance != null )
		{
			AudioClipManager.isMusic = enable;
			if ( enable )
				AudioClipManager.instance.Play();
			else
				AudioClipManager.instance.Pause ();
		}
		Utilities.PlayerPrefs.SetBool ( "MusicEnable" , enable );
		Utilities.PlayerPrefs.Flush ();
	}

}
