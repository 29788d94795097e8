/*
 * Raises the Up bool after a random wait of 5 to 25 seconds. When up is set, resting the pointer
 * on the monster for 0.2 seconds lowers it and schedules the next rise.
 */
using System.Collections;
using UnityEngine;

public class AnimatedMonster6Menu : MonoBehaviour
{
	public Animator anim;

	private bool mouseOver;

	private bool up;

	private bool runninng;

	private void Start()
	{
		StartCoroutine(WaitBeforeStart());
	}

	private void OnMouseOver()
	{
		if (up)
		{
			mouseOver = true;
			StartCoroutine(WaitBeforeHide());
		}
	}

	private void OnMouseExit()
	{
		mouseOver = false;
	}

	private IEnumerator WaitBeforeStart()
	{
		yield return new WaitForSeconds(Random.Range(5f, 25f));
		anim.SetBool("Up", true);
	}

	public void IsUP()
	{
		up = true;
	}

	public void isDown()
	{
		// Going down through this call also schedules another rise, just as the hover hide does.
		StartCoroutine(WaitBeforeStart());
		up = false;
	}

	private IEnumerator WaitBeforeHide()
	{
		if (!runninng)
		{
			runninng = true;
			yield return new WaitForSeconds(0.2f);
			if (mouseOver)
			{
				anim.SetBool("Up", false);
				up = false;
				StartCoroutine(WaitBeforeStart());
			}
			runninng = false;
		}
	}
}
