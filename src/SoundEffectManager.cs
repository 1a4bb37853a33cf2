using UnityEngine;

/// <summary>
/// Plays the match's pin and bell sounds through this object's AudioSource when sound is on.
/// </summary>
public class SoundEffectManager : MonoBehaviour
{
	public static SoundEffectManager instance;

	public AudioClip pinSoundClip;
	public AudioClip bellSoundClip;
	AudioSource audioSource;

	void Awake()
	{
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void playPinSoundClip()
	{
		playClip(pinSoundClip);
	}

	public void playBellSoundClip()
	{
		playClip(bellSoundClip);
	}

	void playClip(AudioClip clip)
	{
		if (!ControllerScript.isSoundOn())
			return;
		if (audioSource == null)
			audioSource = GetComponent<AudioSource>();
		if (audioSource != null)
			audioSource.PlayOneShot(clip);
	}
}
