/*
 * Drives a projectile that slides left by a random distance per fixed step until it has covered
 * howFar, then destroys itself. Hit switches it from moving to following the player and slows the
 * player down. After lifeTimeWhenStickToPlayer seconds it ends the player's hurt state, restarts
 * the player's recovery by name and destroys itself. A separate timer destroys it after fifteen
 * times that lifetime in any case.
 */
using UnityEngine;
using System.Collections;

public class Shit : MonoBehaviour {

	public bool monsterShit;
	[HideInInspector]
	public bool hit;
	private float smoothVelocityY;
	private float smoothVelocityX;
	private Animator anim;
	private float timer;

	public bool move = true;
	public float moveSpeedMin = 0.3f;
	public float moveSpeedMax = 0.33f;
	public float verticalSmoothTime = 0.1f;
	public float horizontalSmoothTime = 0.1f;
	public float speed = 0.2f;
	public float lifeTimeWhenStickToPlayer = 1f;
	public float gravityMin = 0.1f;
	public float gravityMax = 0.4f;
	public float howFar;

	void Awake(){

		anim = GetComponent<Animator> ();

		if (!monsterShit) {

			anim.SetBool ("start", true);
			anim.SetInteger ("moving", Random.Range (0, 2));
			// Random size: the width changes by up to ±0.15 and the height shrinks by up to 0.15.
			transform.localScale = new Vector2 (transform.localScale.x + Random.Range (-0.15f, 0.15f), transform.localScale.y - Random.Range (0f, 0.15f));
		} else {

			anim.SetBool ("start", true);
			anim.SetBool ("moving", false);
			anim.SetBool ("shitMonsterMoving", true);
		}

		anim.SetFloat ("animationSpeed", Random.Range (0.9f, 1.1f));
		StartCoroutine (WaitBeforeDestroy ());

		// Replaces the inspector value. It is a distance per fixed step, not per second.
		speed = Random.Range (moveSpeedMin, moveSpeedMax);
	}

	void FixedUpdate () {

		// Nothing moves while the game is paused.
		if (Time.timeScale != 0) {

			if (move == true) {

				MoveShit ();
			} else if (hit) {
				
				StickToThePlayer ();
			}
		}
	}

	void MoveShit(){
		
		// timer adds up distance, not time. Example: speed 0.3 and howFar 6 give 20 fixed steps
		// before the object is destroyed.
		if (timer < howFar) {

			transform.Translate (-speed, 0f, 0f);
			timer += speed;
		} else {
			
			Destroy (gameObject);
			move = false;
		}
	}

	public void Hit(){

		if (!hit) {
			hit = true;
			move = false;
			anim.SetTrigger ("hit");
			// Stopping by name works only for coroutines started by name, as
			// WaitBeforeDestroyWhenStick does, so a running recovery cannot undo the new
			// slow-down.
			PlayerAbilities.Instance.StopCoroutine ("RecoveryWithAcceleration");
			PlayerAbilities.Instance.SlowDown ();
			StartCoroutine (WaitBeforeDestroyWhenStick ());
		}
	}

	void StickToThePlayer(){

		Vector2 newPosition;
		newPosition.x = Mathf.SmoothDamp (transform.position.x, PlayerAbilities.Instance.transform.position.x, ref smoothVelocityX, verticalSmoothTime);
		newPosition.y = Mathf.SmoothDamp (transform.position.y, PlayerAbilities.Instance.transform.position.y, ref smoothVelocityY, horizontalSmoothTime);
		transform.position = PlayerAbilities.Instance.transform.position;
	}

	IEnumerator WaitBeforeDestroyWhenStick(){

		yield return new WaitForSeconds (lifeTimeWhenStickToPlayer);
		hit = false;
		move = false;
		// SlowDown's hurt ends here. The recovery is started on the player, by name, so it survives
		// this object's destruction and a later hit can stop it.
		PlayerAbilities.Instance.hurt = false;
		PlayerAbilities.Instance.StartCoroutine ("RecoveryWithAcceleration");
		Destroy (gameObject);
	}

	IEnumerator WaitBeforeDestroy(){

		// With the default lifetime of 1, this is 15 s.
		yield return new WaitForSeconds (lifeTimeWhenStickToPlayer * 15);
		Destroy (gameObject);
	}
}
