/*
 * Fires the Catch trigger after a random delay, either at start or when StartWaitCoroutine is
 * called; with forceStart set, it fires only through ForceStart.
 */
using System.Collections;
using UnityEngine;

public class AnimatedMonster1Menu : MonoBehaviour
{
	private Animator anim;

	public bool forceStart;

	private void Start()
	{
		anim = GetComponent<Animator>();
		if (!forceStart)
		{
			StartCoroutine(WaitBeforeShowOnStart());
		}
	}

	public void ForceStart()
	{
		anim.SetTrigger("Catch");
	}

	private IEnumerator WaitBeforeShowOnStart()
	{
		yield return new WaitForSeconds(Random.Range(15, 65));
		anim.SetTrigger("Catch");
	}

	public void StartWaitCoroutine()
	{
		StartCoroutine(WaitBeforeShow());
	}

	private IEnumerator WaitBeforeShow()
	{
		// The int overload excludes its maximum, so the wait is a whole number of seconds from 65
		// to 124.
		yield return new WaitForSeconds(Random.Range(65, 125));
		anim.SetTrigger("Catch");
	}
}
