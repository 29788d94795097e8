/*
 * Calls GameControler.Win only once, the first time a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class Win : MonoBehaviour {
	#region Variables

	private bool winCalled = false;

	#endregion

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player" && !winCalled) {
			winCalled = true;
			GameControler.Instance.Win ();
		}
	}
}
