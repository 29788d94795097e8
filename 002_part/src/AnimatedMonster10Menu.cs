/*
 * Plays a bark animation trigger and sound once after a random delay from start, and again each
 * time StartWaitCoroutine is called, with the pitch varied a little on each bark.
 */
using System.Collections;
using UnityEngine;

public class AnimatedMonster10Menu : MonoBehaviour
{
	private Animator anim;

	private AudioSource audioSource;

	private void Start()
	{
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		StartCoroutine(WaitBeforeBarkingOnStart());
	}

	private IEnumerator WaitBeforeBarkingOnStart()
	{
		// The int overload excludes its maximum, so the wait is a whole number of seconds from 2
		// to 14.
		yield return new WaitForSeconds(Random.Range(2, 15));
		anim.SetTrigger("Bark");
		audioSource.pitch = Random.Range(0.9f, 1.1f);
		audioSource.Play();
	}

	public void StartWaitCoroutine()
	{
		StartCoroutine(WaitBeforeBarking());
	}

	private IEnumerator WaitBeforeBarking()
	{
		yield return new WaitForSeconds(Random.Range(5, 25));
		anim.SetTrigger("Bark");
		audioSource.pitch = Random.Range(0.9f, 1.1f);
		audioSource.Play();
	}
}
