/*
 * Times out a thrown projectile on the server and reports hits on remote players. On every
 * instance, touching Ground freezes the body and stops it from killing. Only the server checks
 * remote-player hits, and each projectile counts at most one hit.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Projectile_net : NetworkBehaviour {


	private Rigidbody2D rbody;
	private float age = 0.0f;

	[SerializeField]  private float lifeTime = 5.0f;
	private bool hitGround = false;

	[HideInInspector] public PlayerAbilities_net throwingPlayer;
	private float distanceFromThrowingPlayer;
	private bool canKill = true;

	void Start () {
		
		rbody = GetComponent<Rigidbody2D>();

	}
	
	[ServerCallback]
	void Update () {

		if (!NetworkServer.active) {
			return ;
		}
			
		// Set only on the server; a hit needs the projectile more than 1 unit to the right of the
		// thrower.
		distanceFromThrowingPlayer = transform.position.x - throwingPlayer.transform.position.x;

		age +=  Time.deltaTime;
		if (age > lifeTime) {
				NetworkServer.Destroy (gameObject);

		}


	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.tag == "Ground") {
			rbody.bodyType = RigidbodyType2D.Static;
			canKill = false;
			hitGround = true;
		}
	
		if (!isServer) {
			return ;
		}

		if (other.tag == "RemotePlayer" && (canKill == true) && (distanceFromThrowingPlayer > 1)) {
			print(distanceFromThrowingPlayer);
			canKill = false;
			print("ciach");
			other.gameObject.GetComponent<PlayerAbilities_net>().ProjectileHit();

		}
	}
}
