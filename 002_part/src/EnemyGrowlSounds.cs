/*
 * Drives three AudioSources on the same object by index: 0 for the bite, 1 for chewing and 2 for
 * the open mouth, which CloseMouthSound fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGrowlSounds : MonoBehaviour
{
	AudioSource[] audioSources;

	public float openMouthVolume = 0.8f;
	public float biteVolume = 0.8f;
	public float chewVolume = 0.8f;

	void Start () 
	{
		audioSources = GetComponents<AudioSource>();

		audioSources[0].volume = biteVolume;
		audioSources[1].volume = chewVolume;
		audioSources[2].volume = openMouthVolume;
	}

	public void BiteSound()
	{
		audioSources[0].Play();
	}

	public void ChewSound()
	{
		audioSources[1].Play();
	}

	public void OpenMouthSound()
	{
		audioSources[2].volume = openMouthVolume;
		audioSources[2].Play();
	}

	public IEnumerator CloseMouthSound()
	{
		if (audioSources[2].isPlaying)
		{
			// Lowers the volume by one per second, so the default 0.8 fades in about 0.8 seconds.
			// OpenMouthSound restores the volume because the fade leaves it near zero.
			for (float i = openMouthVolume; i >= 0; i -= 1 * Time.deltaTime)
			{
				audioSources[2].volume = i;
				yield return null;
			}
			audioSources[2].Stop();
		}
	}
	
}
