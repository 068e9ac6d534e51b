/*
 * Plays effects on its object's AudioSource, which Awake finds and shares through the static
 * instance: either one given clip, or one clip drawn at random from a set.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController instance;

	private AudioSource sfxSource;

	private void Awake ()
	{
		instance = this;
		sfxSource = GetComponent<AudioSource> ();
	}

	public void RandomSFX (AudioClip[] clips)
	{
		RandomSFX (sfxSource, clips);
	}

	public void RandomSFX (AudioSource source, AudioClip[] clips)
	{
		source.clip = clips[Random.Range (0, clips.Length)];
		source.Play ();
	}

	public void PlaySingle (AudioClip clip)
	{
		sfxSource.clip = clip;
		sfxSource.Play ();
	}
}
