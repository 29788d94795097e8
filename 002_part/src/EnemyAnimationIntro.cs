/*
 * Sets the "attack" bool on the first Animator found on this object or its children when Attack is
 * called.
 */
using UnityEngine;

public class EnemyAnimationIntro : MonoBehaviour
{
	Animator anim;
    
    void Start()
    {
		anim = transform.GetComponentInChildren<Animator>();
	}

	public void Attack()
	{
		anim.SetBool("attack", true);
	}
}
