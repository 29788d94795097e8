/*
 * Plays the add-star clip on top of this object's current sound.
 */
using UnityEngine;

public class StarSound : MonoBehaviour {

	public AudioClip addStarSound;

	private AudioSource audioSource;

	void Start(){
		audioSource = GetComponent<AudioSource>();
	}

	public void PlayAddStar(){
		audioSource.PlayOneShot(addStarSound);
	}
}
