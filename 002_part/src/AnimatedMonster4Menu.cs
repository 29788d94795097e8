/*
 * Shows the monster after a short random delay. Once IsNotHidden clears hidden, keeping the
 * pointer on it for half a second hides it and starts the next show delay.
 */
using System.Collections;
using UnityEngine;

public class AnimatedMonster4Menu : MonoBehaviour
{
	private Animator anim;

	private AudioSource audioSource;

	public bool forceStart;

	private bool mouseOver;

	private bool hidden = true;

	/// <summary>
	/// Guards WaitBeforeHide: OnMouseOver runs every frame while the pointer is over the object,
	/// and this flag lets only one half-second check run at a time.
	/// </summary>
	private bool runninng;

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
		anim.SetBool("Show", true);
	}

	private IEnumerator WaitBeforeShow()
	{
		yield return new WaitForSeconds(Random.Range(0, 7));
		anim.SetBool("Show", true);
	}

	private IEnumerator WaitBeforeHide()
	{
		if (!runninng)
		{
			runninng = true;
			yield return new WaitForSeconds(0.5f);
			if (mouseOver)
			{
				anim.SetBool("Show", false);
				hidden = true;
				StartCoroutine(WaitBeforeShow());
			}
			runninng = false;
		}
	}

	private void OnMouseOver()
	{
		if (!hidden)
		{
			mouseOver = true;
			StartCoroutine(WaitBeforeHide());
		}
	}

	private void OnMouseExit()
	{
		mouseOver = false;
	}

	public void IsNotHidden()
	{
		hidden = false;
	}

	public void PlaySound()
	{
		audioSource.Play();
	}
}
