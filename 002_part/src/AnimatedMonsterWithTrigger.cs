/*
 * Sets animator bools whose names are given as fields: the show bool at start when onStart is set
 * or whenever MonsterShow runs, and the action bool through MonsterAction.
 */
using UnityEngine;

public class AnimatedMonsterWithTrigger : MonoBehaviour
{
	private Animator anim;

	public string boolShowName;

	public string boolActionName;

	public bool onStart;

	private void Start()
	{
		anim = GetComponent<Animator>();
		if (onStart)
		{
			MonsterShow();
		}
	}

	public void MonsterShow()
	{
		anim.SetBool(boolShowName, true);
	}

	public void MonsterAction()
	{
		anim.SetBool(boolActionName, true);
	}

	public void PlayFootstepSoud()
	{
	}
}
