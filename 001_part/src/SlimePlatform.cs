/*
 * Keeps a platform's inner collider body kinematic until the player enters the trigger. Then the
 * Active animation plays and an animation event switches that body to dynamic. After activeTime
 * seconds the body is set kinematic again and the animation is turned off.
 */
using UnityEngine;
using System.Collections;

public class SlimePlatform : MonoBehaviour {

	private Animator anim;
	public float activeTime = 2f;
	private Rigidbody2D rigibodoy;

	void Start () {
		
		anim = GetComponent<Animator> ();
		anim.SetFloat ("AnimationSpeed", Random.Range (1.2f, 1.4f));

		rigibodoy = transform.GetChild (0).Find ("Collider").GetComponent<Rigidbody2D> ();
		rigibodoy.bodyType = RigidbodyType2D.Kinematic; 
		// Example: the default of 2 becomes a value between 2.15 and 2.3 s.
		activeTime += Random.Range (0.15f, 0.3f);
	}

	void OnTriggerEnter2D(Collider2D collision){

		if (collision.tag == "Player") {
			
			anim.SetBool ("Active", true);
			// Turning off the trigger collider means a platform activates only once.
			GetComponent<CircleCollider2D> ().enabled = false;
			StartCoroutine(WaitBeforeHide());
		}
	}
	#region wait before hide
	IEnumerator WaitBeforeHide(){

		yield return new WaitForSeconds (activeTime);
		transform.GetChild (0).Find ("Collider").GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Kinematic;
		anim.SetBool ("Active", false);
	}
	#endregion
	//function called wit animation event
	public void SetBodyToDynamic(){
		
		rigibodoy.bodyType = RigidbodyType2D.Dynamic; 
	}
}
