/*
 * Pushes any player or fake player that enters the explosion trigger by starting that target's
 * BombHurt coroutine with a push force and a 1.8 s recovery time. The sideways push depends on
 * where the target stands relative to the blast. Targets to the left are pushed left at 1.5 times
 * the force. Targets more than one unit above and within one unit sideways get no horizontal push.
 */
using UnityEngine;

public class RangeBombExplosion : MonoBehaviour {

	private float pushForceX;
	private float pushForceY;
	public float defaultPushForceX = 18f;
	public float defaultPushForceY = 18f;

	void OnTriggerEnter2D(Collider2D other){

		if(other.CompareTag("Fake_Player_1") || other.CompareTag("Fake_Player_2") || other.CompareTag("Fake_Player_3") || other.CompareTag("Player")){

			PushPlayer (other.gameObject);
		}	
	} //OnTriggerEnter2D 

	void PushPlayer(GameObject target){

		float distX = target.transform.position.x - transform.position.x;
		float distY = target.transform.position.y - transform.position.y;
		float recoveryTimeExplosion = 1.8f;

		pushForceX = defaultPushForceX;
		pushForceY = defaultPushForceY;

		if (distX < 0) {

			pushForceX = -pushForceX * 1.5f;

			// Example: distX -0.5 and distY 1.5 means the target is nearly on top of the blast, so
			// pushForceX becomes 0 and only the vertical push is left.
			if (distY > 1f && distX > -1f) {

				pushForceX = 0;
				Debug.Log ("bomba pod graczem");
			}
		} else if(distX >= 0 && distY > 1f && distX < 1f){

			pushForceX = 0;
		}

		//for player only
		if (target.CompareTag ("Player")) {
			
			// The coroutine runs on this explosion's component, so it lasts only while this object
			// exists.
			StartCoroutine (PlayerAbilities.Instance.BombHurt(pushForceX, pushForceY, recoveryTimeExplosion));
		}
		else{

			StartCoroutine (target.GetComponent<FakePlayerAbilities>().BombHurt(pushForceX, pushForceY, recoveryTimeExplosion ));
		}

	}

	//animation event
	public void DestroyThis(){

		Destroy (gameObject);
	}
	//animation event
	public void TurnOffCollider(){

		GetComponent<CircleCollider2D> ().enabled = false;
	}

}
