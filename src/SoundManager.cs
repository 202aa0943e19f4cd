using UnityEngine;

/// <summary>
/// Plays the clips under "Sounds/" in Resources.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioSource audioSource;

	void Awake()
	{
		instance = this;
	}

	public void playSound(string name, float volume)
	{
		audioSource.PlayOneShot(Resources.Load("Sounds/" + name) as AudioClip, volume);
	}
}
