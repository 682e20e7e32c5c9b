/*
 * Plays the gold pot and unlock sounds as one-shots on this object's AudioSource, fetched in
 * Awake; the first instance becomes shared.
 */
using UnityEngine;

/// <summary>
/// Plays the reward sounds.
/// </summary>
public class MusicController : MonoBehaviour {

	public static MusicController instance;

	public AudioClip goldPotSound;
	public AudioClip unlockCharSound;
	private AudioSource audio;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		audio = GetComponent<AudioSource> ();
	}

	public void PlayGoldPotSound () {
		audio.PlayOneShot (goldPotSound);
	}

	public void PlayUnlockCharSound () {
		audio.PlayOneShot (unlockCharSound);
	}
}
