/*
 * Tracks a thrown bomb's age and its signed x distance from the player who threw it; other scripts
 * read these values to decide whether the bomb may explode yet. Explode spawns the explosion
 * prefab at the bomb's position and removes the bomb. If it never explodes, the bomb destroys
 * itself once age passes lifeTime.
 */
using UnityEngine;

public class RangeBomb : MonoBehaviour {

	private Rigidbody2D rbody;
	[HideInInspector]
	public float age;
	[SerializeField]
	private float lifeTime = 5f;
	private Animation anim;
	public GameObject explosion;
	private CircleCollider2D bombCollider;
	[HideInInspector]
	public Transform throwingPlayer;
	[HideInInspector]
	public float distanceFromThrowingPlayer;
	[HideInInspector]
	public bool canKill = true;

	// Use this for initialization
	void Start () {
		
		bombCollider = GetComponent<CircleCollider2D> ();
		rbody = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animation> ();
		// Each bomb's animation runs at a random speed between 0.8 and 1.2.
		anim [anim.clip.name].speed = Random.Range (0.8f, 1.2f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// throwingPlayer must be assigned before the first Update. The value is positive when the
		// bomb is to the right of the thrower.
		distanceFromThrowingPlayer = transform.position.x - throwingPlayer.transform.position.x;

		age += Time.deltaTime;
		if (age > lifeTime) {
			Destroy (gameObject);
		}

	}

	public void Explode(){

		Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
		Destroy (gameObject);
	}

	void TurnOnCollider(){
		
		bombCollider.enabled = true;
	}

	public void DestroyProjectile(){
		Destroy (gameObject);
	}
}
