/*
 * Shows the monster once, after 15 to 54 whole seconds. After IsNotHidden is called, hovering sets
 * the Grrr bool and leaving clears it. PlaySound skips while a clip is playing.
 */
using System.Collections;
using UnityEngine;

public class AnimatedMonster5Menu : MonoBehaviour
{
	private Animator anim;

	private AudioSource audioSource;

	private bool hidden = true;

	private void Start()
	{
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		StartCoroutine(WaitBeforeShow());
	}

	private IEnumerator WaitBeforeShow()
	{
		yield return new WaitForSeconds(Random.Range(15, 55));
		anim.SetBool("Show", true);
	}

	private void OnMouseOver()
	{
		if (!hidden)
		{
			anim.SetBool("Grrr", true);
		}
	}

	private void OnMouseExit()
	{
		// This is cleared without checking hidden, so leaving always ends the Grrr state.
		anim.SetBool("Grrr", false);
	}

	public void IsNotHidden()
	{
		hidden = false;
	}

	public void PlaySound()
	{
		if (!audioSource.isPlaying)
		{
			audioSource.pitch = Random.Range(0.85f, 1.15f);
			audioSource.Play();
		}
	}
}
