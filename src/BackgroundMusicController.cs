using UnityEngine;

/// <summary>
/// Plays the menu click sound through this object's AudioSource when sound is on.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
	public static BackgroundMusicController instance;

	public AudioClip buttonClickSound;
	AudioSource audioSource;

	void Awake()
	{
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void playButtonClickSound()
	{
		if (!ControllerScript.isSoundOn())
			return;
		if (audioSource == null)
			audioSource = GetComponent<AudioSource>();
		if (audioSource != null)
			audioSource.PlayOneShot(buttonClickSound);
	}
}
