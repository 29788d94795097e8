/*
 * Forwards IsUP and IsDown calls to the linked AnimatedMonster6Menu, and plays a random walking
 * clip or the angry clip at a pitch from 0.9 to 1.1.
 */
using UnityEngine;

public class AnimatedMonster6Menu_2 : MonoBehaviour
{
	public AnimatedMonster6Menu monster;

	private AudioSource audioSource;

	public AudioClip[] clipsWalking;

	public AudioClip clipAngry;

	private void Start()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void IsUP()
	{
		monster.IsUP();
	}

	public void IsDown()
	{
		monster.isDown();
	}

	public void PlayWalkingSound()
	{
		// clipsWalking must hold at least one clip for this index to be valid.
		audioSource.clip = clipsWalking[Random.Range(0, clipsWalking.Length)];
		audioSource.pitch = Random.Range(0.9f, 1.1f);
		audioSource.Play();
	}

	public void PlayAngrySound()
	{
		audioSource.clip = clipAngry;
		audioSource.pitch = Random.Range(0.9f, 1.1f);
		audioSource.Play();
	}
}
