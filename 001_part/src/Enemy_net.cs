/*
 * Moves the single chasing enemy to the right at a speed that adapts to the last registered
 * player, follows the player's height, and feeds the horizontal distance to the animator's Mouth
 * parameter. The stunned flag, set from outside, stops FixedUpdate's movement while the Stunned
 * and SlowEnemy coroutines lower actualMoveSpeed. enemySpeed is the base speed that those routines
 * restore and that SpeedChange scales.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Enemy_net : NetworkBehaviour {

	private static Enemy_net instance = null;

	[HideInInspector]
	public float enemySpeed;
	[HideInInspector]
	public float defaultEnemySpeedOld;

	public static Enemy_net Instance {
		get { return instance; }
	}

	public float actualMoveSpeed = 8;
	private Vector3 velocity;
	private float smoothTime = 0.5f;
	public float secsBeforeCloseJaws = 1f;
	float velocityY;
	float VelocityStunned;

	bool speedChanged = false;
	public bool moveRight = true;

	[HideInInspector]
	public bool stunned = false;
	[HideInInspector]
	public Animator anim;
	private float distanceToPlayer = 10;
	public float openMouthDistance = 6f;
	public float slowDownWOpenMouthValue = 0.5f;
	AudioSource[] audioSource;
	private float speedVelocity;

	EnemyGrowlSounds enemyGrowlSounds;

	void Start () {
		// A duplicate returns before the component lookups, so only the registered instance
		// initialises its audio, animator and speeds.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		audioSource = GetComponents<AudioSource>();
		anim = GetComponent<Animator> ();
		enemyGrowlSounds = transform.Find ("EnemyGrowlSound").GetComponent<EnemyGrowlSounds> ();
		enemySpeed = actualMoveSpeed;
		defaultEnemySpeedOld = enemySpeed;
	}

	private PlayerAbilities_net player;

	private bool changeEnemySpeedWhenAttackingScriptRunning = false;

	void FixedUpdate () {

		if (!stunned) {
			if (moveRight) {

				if (!speedChanged) {
					// While speedChanged is false, velocity is rebuilt from actualMoveSpeed on
					// every physics step.
					velocity = new Vector3 (actualMoveSpeed, 0, 0);
				}
				if (PlayerManager_net.lastPlayer) {
					player = PlayerManager_net.lastPlayer;
					distanceToPlayer = player.transform.position.x - transform.position.x;
				} else {
					player = null;
					// With no player, distance is set to 999 and the Mouth parameter is given 999
					// as well.
					distanceToPlayer = 999;
				}
				transform.Translate (velocity * Time.deltaTime);

				if (player) {
					// Eases the enemy's y toward one unit above the player over about 0.5 s.
					float newYPosition = Mathf.SmoothDamp (gameObject.transform.position.y, player.transform.position.y + 1, ref velocityY, smoothTime);
					transform.position = new Vector3 (gameObject.transform.position.x, newYPosition, gameObject.transform.position.z);
					// Catch-up rule: more than 20 units behind, speed becomes the player's x speed
					// plus 5, so a player at 10 gives 15; at 20 units or closer the enemy moves at
					// enemySpeed.
					if (distanceToPlayer > 20) {
						actualMoveSpeed = player.playerSpeedX + 5;
					} else {
						actualMoveSpeed = enemySpeed;
					}
					anim.SetFloat ("Mouth", distanceToPlayer);
				} else {
					anim.SetFloat ("Mouth", 999);
				}
			}
		}
	}

	IEnumerator StopAttacking () {
		yield return new WaitForSeconds (0.3f);
		anim.SetBool ("attack", false);
	}

	IEnumerator ChangeEnemySpeedWhenAttacking () {
		// The flag prevents overlapping runs. For secsBeforeCloseJaws the speed eases toward 40%
		// of the player's speed but accepts only decreases; for example, at speed 10 with a player
		// at 10 it heads toward 4. Afterwards enemySpeed is restored.
		if (!changeEnemySpeedWhenAttackingScriptRunning) {
			changeEnemySpeedWhenAttackingScriptRunning = true;
			for (float timer = 0; timer < secsBeforeCloseJaws; timer += Time.deltaTime) {
				float speedOld = actualMoveSpeed;
				float newSpeed = Mathf.SmoothDamp (actualMoveSpeed, player.playerSpeedX * 0.4f, ref speedVelocity, slowDownWOpenMouthValue);
				if (newSpeed < speedOld) {
					actualMoveSpeed = newSpeed;
				}
				yield return null;
			}
			actualMoveSpeed = enemySpeed;
			changeEnemySpeedWhenAttackingScriptRunning = false;
		}
		yield return null;
	}
	void EnemyKillPlayer () {
		if (!player.dead) {
			// The player is eaten only once the enemy's x is more than 3 units past the player's.
			if (distanceToPlayer < -3f) {
				player.Eaten ();
				Debug.Log ("--------------" + player + "--eaten--------------");
				PlayerManager_net.UnregisterPlayer (player.name);
				Debug.Log (distanceToPlayer);
				if (distanceToPlayer < -3f) {
					EnemyKillPlayer ();
				}
				if (Music.Instance != null) {
					Music.Instance.StartCoroutine ("VolumeDown");
				}
			}
		}
	}

	public IEnumerator Stunned (float enemySlowTime) {
		float multiplier = 2;
		// Because FixedUpdate skips movement while stunned, this loop moves the enemy itself. Each
		// frame it subtracts deltaTime times a multiplier that grows 10% per frame, and speed is
		// floored at 0; at 60 fps the first frame removes about 0.033 and the tenth about 0.079.
		for (float timer = 0; timer < enemySlowTime; timer += Time.deltaTime) {
			if (actualMoveSpeed > 0) {
				actualMoveSpeed -= Time.deltaTime * multiplier;
				multiplier *= 1.1f;
			} else {
				actualMoveSpeed = 0;
			}
			velocity = new Vector3 (actualMoveSpeed, 0, 0);
			transform.Translate (velocity * Time.deltaTime);
			yield return null;
		}
	}

	void Bite () {
		audioSource [0].Play ();
	}
	void Crunch () {
		audioSource [1].Play ();
	}
	void GrowlBite () {
		enemyGrowlSounds.BiteSound ();
	}
	void GrowlCrunch () {
		enemyGrowlSounds.ChewSound ();
	}
	public void GrowlOpenMouth () {
		enemyGrowlSounds.OpenMouthSound ();
	}
	void GrowlcloseMouth () {
		enemyGrowlSounds.StartCoroutine ("CloseMouthSound");
	}

	public void SpeedChange (float speed) {
		// 999 restores the speed recorded in Start, and any other value multiplies the current
		// base, so 0.5 applied twice leaves a quarter.
		if (speed != 999f) {
		enemySpeed *= speed;
		} else {
			enemySpeed = defaultEnemySpeedOld;
		}
	}

	public IEnumerator SlowEnemy () {
		// StopCoroutine by name stops only coroutines that were started by name. The loop then
		// halves actualMoveSpeed every frame for about a second before restoring enemySpeed.
		StopCoroutine ("ChangeEnemySpeedWhenAttacking");
		for (float timer = 0; timer < 1; timer += Time.deltaTime) {
			actualMoveSpeed /= 2;
			yield return null;
		}
		actualMoveSpeed = enemySpeed;
	}
}
