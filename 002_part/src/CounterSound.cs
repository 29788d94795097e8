using UnityEngine;

public class CounterSound : MonoBehaviour
{
	AudioSource counterSource;

	float pitch;

    void Start()
    {
	    counterSource = GetComponent<AudioSource>();
	}

	void PlayCounterSound()
	{
		// The pitch ends up between 0.9 and 1.1, so repeated plays differ slightly.
		pitch = Random.Range(-0.1f, 0.1f);
		counterSource.pitch = 1f - pitch;
		counterSource.Play();
	}
}
