/*
 * Hurts the player on entering this trigger and plays the linked spiker's hit animation, then
 * ignores further entries for 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewSpikerHurt : MonoBehaviour
{
    public NewSpiker spiker;
    private bool canHurt = true;

    void Start()
    {
        GetComponent<Collider2D>().isTrigger = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && canHurt)
        {
            // Cleared first, so other entries within the window are ignored.
            canHurt = false;
            PlayerAbilities.Instance.StartCoroutine("Hurt");
			StartCoroutine ("WaitAfterHurt");
            spiker.HitAnimation();
        }
    }


	IEnumerator WaitAfterHurt()
	{
		yield return new WaitForSeconds (.3f);
		canHurt = true;
	}
}
