using UnityEngine;

/// <summary>
/// Plays the scene's sounds: each is an AudioSource on a child named after the sound.
/// </summary>
public class SoundManager : MonoBehaviour
{
	static SoundManager soundManager;

	void Awake()
	{
		soundManager = this;
	}

	public static void PlaySound(string soundName)
	{
		soundManager.transform.Find(soundName).GetComponent<AudioSource>().Play();
	}
}
