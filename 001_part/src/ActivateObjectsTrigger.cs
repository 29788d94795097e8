/*
 * Start sets the linked object to the opposite of the activate flag; when something tagged Player
 * enters the trigger, the object is set to match the flag.
 */
using UnityEngine;

public class ActivateObjectsTrigger : MonoBehaviour {

	public GameObject objetsToTurnOn;
	public bool activate = true;

	void Start () {
		if (activate) {
			objetsToTurnOn.SetActive (false);
		} else {
			objetsToTurnOn.SetActive (true);
		}
	}

	void OnTriggerEnter2D(Collider2D collision){
		if (collision.CompareTag ("Player")) {
			if (activate) {
				objetsToTurnOn.SetActive (true);
			} else {
				objetsToTurnOn.SetActive (false);
			}
		}
	}
}
