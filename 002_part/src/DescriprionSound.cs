/*
 * Plays the AudioSource on the same object when PlayWhoooh is called.
 */
using UnityEngine;

public class DescriprionSound : MonoBehaviour
{
	AudioSource audioSource;

	void Start () 
	{
		audioSource = GetComponent<AudioSource>();
	}

	void PlayWhoooh()
	{
		audioSource.Play();
	}
}
