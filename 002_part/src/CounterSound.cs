/*
 * Plays its AudioSource at a random pitch between 0.9 and 1.1 each time PlayCounterSound runs, so
 * repeated plays sound slightly different.
 */
using UnityEngine;

public class CounterSound : MonoBehaviour
{
	AudioSource counterSource;

	float pitchOffset;

    void Start()
    {
	    counterSource = GetComponent<AudioSource>();
	}

	void PlayCounterSound()
	{
		pitchOffset = Random.Range(-0.1f, 0.1f);
		counterSource.pitch = 1f - pitchOffset;
		counterSource.Play();
	}
}
