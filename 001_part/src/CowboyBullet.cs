/*
 * A bullet moving at a fixed velocity. It hurts the Player on contact and is destroyed with a
 * particle burst when it hits the Player or the Ground.
 */
using UnityEngine;

public class CowboyBullet : MonoBehaviour {

	[HideInInspector]
	public float speed = -15;
	[HideInInspector]
	public float speedY;
	private Rigidbody2D rbody;
	private Vector2 direction;
	public GameObject hitParticles;

	// Use this for initialization
	void Start () {
		
		rbody = GetComponent<Rigidbody2D> ();

	}
	
	// Update is called once per frame
	void Update () {
		// Setting velocity every frame keeps the path straight at (speed, speedY). The default
		// speed of -15 moves it left.
		rbody.velocity = new Vector2 (speed, speedY);
	}

	void OnTriggerEnter2D(Collider2D collision){
		if (collision.CompareTag ("Player")) {
			Instantiate (hitParticles, transform.position, transform.rotation);
			collision.GetComponent<PlayerAbilities> ().StartCoroutine ("Hurt");
			Destroy (gameObject);
		}
		if (collision.CompareTag ("Ground")) {
			Instantiate (hitParticles, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
