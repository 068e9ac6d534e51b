/*
 * Keeps one music player alive across scene loads and sets its volume from the loaded level's
 * index. It can drop the volume to a third during a pause, and it stores the mute choice in
 * PlayerPrefs so that it lasts between sessions.
 */
using UnityEngine;

public class MusicManage : MonoBehaviour
{
	public static MusicManage instance; 

	private float volume;
	private float pauseVolume;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);

		SetVolumeOnLevel (Application.loadedLevel);
		SetMute ();
	}

	/// <summary>
	/// Volume is set again on every level load, so the pause volume always comes from the current
	/// level's base volume.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
		SetVolumeOnLevel (level);
	}

	private void SetVolumeOnLevel(int level)
	{
		if (level == 1 || level == 4)
		{
			audio.volume = 1;
		} 
		else
		{
			audio.volume = 0.6f;
		}

		volume = audio.volume;
		// For example, a base of 0.6 gives a pause volume of 0.2, and a base of 1 gives about
		// 0.33.
		pauseVolume = volume / 3f; 
	}

	public void SetMute()
	{
		// If the key has never been saved, GetInt returns 0, so the music starts unmuted.
		audio.mute = PlayerPrefs.GetInt ("MuteMusic") > 0;
	}

	// The settings' music toggle calls this with its state.
	public void SaveMute(bool mute)
	{
		PlayerPrefs.SetInt ("MuteMusic", mute ? 1 : 0);
		SetMute ();
	}

	/// <summary>
	/// A mod of 0 switches to the pause volume. Any other value restores the level's base volume.
	/// </summary>
	public void SetVolumeMod(int mod)
	{
		if (mod == 0)
		{
			audio.volume = pauseVolume;
		} else 
		{
			audio.volume = volume;
		}
	}
}
