/*
 * Starts the linked Cowboy the first time the Player enters this trigger; later entries do
 * nothing.
 */
using UnityEngine;

public class CowboyTrigger : MonoBehaviour {

	private bool started;
	public Cowboy cowboy;

	void OnTriggerEnter2D(Collider2D collision){
		if (collision.CompareTag ("Player")) {	
			if (!started) {
				started = true;
				cowboy.StartCowboy ();
			}
		}
	}
}
