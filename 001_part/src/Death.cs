/*
 * Kills any Player or RemotePlayer entering its trigger through PlayerAbilities.Kill(false).
 */
using UnityEngine;

public class Death : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other){

		if (other.gameObject.tag == "Player" || other.gameObject.tag == "RemotePlayer") {
			other.GetComponent<PlayerAbilities> ().Kill (false);
		}
			
	}

}
