/*
 * Unless forceStart is set, the Up bool is raised and lowered in an endless loop of random delays;
 * with forceStart set, only ForceStart raises it. The sound methods do nothing while a clip is
 * still playing.
 */
using System.Collections;
using UnityEngine;

public class AnimatedMonster3Menu : MonoBehaviour
{
	private Animator anim;

	private AudioSource audioSource;

	public AudioClip[] footstepClips;

	public AudioClip angryClip;

	public bool forceStart;

	private void Start()
	{
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		if (!forceStart)
		{
			StartCoroutine(WaitBeforeShow());
		}
	}

	public void ForceStart()
	{
		anim.SetBool("Up", true);
	}

	private IEnumerator WaitBeforeShow()
	{
		yield return new WaitForSeconds(Random.Range(15, 65));
		anim.SetBool("Up", true);
		// WaitBeforeShow and WaitBeforeHide each start the other, so a single chain keeps cycling
		// for the object's lifetime.
		StartCoroutine(WaitBeforeHide());
	}

	private IEnumerator WaitBeforeHide()
	{
		yield return new WaitForSeconds(Random.Range(10, 35));
		anim.SetBool("Up", false);
		StartCoroutine(WaitBeforeShow());
	}

	public void PlayFootstepSound()
	{
		if (!audioSource.isPlaying && !forceStart)
		{
			// footstepClips needs at least one clip, because the int range picks an index from 0
			// to Length-1.
			audioSource.clip = footstepClips[Random.Range(0, footstepClips.Length)];
			audioSource.pitch = Random.Range(0.85f, 1.15f);
			audioSource.Play();
		}
	}

	public void PlayAngrySound()
	{
		if (!audioSource.isPlaying)
		{
			audioSource.clip = angryClip;
			audioSource.pitch = Random.Range(0.85f, 1.15f);
			audioSource.Play();
		}
	}
}
