using UnityEngine;

public class RangeBombTrigger : MonoBehaviour {

	public RangeBomb bomb;
	private bool explode = false;

	void OnTriggerStay2D(Collider2D other){
		
		// Waiting 0.1 s or 2 units keeps the bomb from exploding on the thrower as it leaves the
		// hand.
		if (!explode && (bomb.age > 0.1f || bomb.distanceFromThrowingPlayer > 2f)) {
			
			if(other.tag == "Ground" || other.CompareTag("Player") || other.CompareTag("Fake_Player_1") || other.CompareTag("Fake_Player_2") || other.CompareTag("Fake_Player_3")){

				bomb.Explode ();
				// Trigger calls still reach a disabled script, so the flag stops repeat explosions
				// from other colliders in the same step or while the bomb is still inside them.
				explode = true;
				this.enabled = false;
			}
		}

	} //OnTriggerStay2D
}
