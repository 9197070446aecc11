/*
 * Plays one clip from the array, chosen by index, through the shared audio source.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip[] audioClip;

	public void playButtonClip (int audioId) {
		audioSource.PlayOneShot(audioClip[audioId]);
	}
}
