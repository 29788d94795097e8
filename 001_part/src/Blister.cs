/*
 * Launches any Player-tagged collider that enters the trigger by playing the Jump animation and
 * calling ExternalJump with howFar and howHigh, then ignores entries for 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blister : MonoBehaviour {
	private Animator anim;
	public float howFar = 11f;
	public float howHigh = 25f;

	private bool active = true;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if (active && other.gameObject.tag == "Player") {
			PlayerAbilities ability = other.GetComponent<PlayerAbilities>();
			anim.SetTrigger("Jump");
			ability.ExternalJump(howFar, howHigh);

			// Stays off until WaitBeforeActive resets it, so repeated entries during one bounce
			// don't relaunch.
			active = false;
			StartCoroutine(WaitBeforeActive());
		}
	}

	IEnumerator WaitBeforeActive() {
		yield return new WaitForSeconds(0.3f);
		active = true;
	}
}
