/*
 * Each frame while enabled, it sets the Rigidbody2D's x velocity to velocity and keeps its y
 * velocity.
 */
using UnityEngine;

public class Vulture : MonoBehaviour {
	#region Variebles
	private bool move = true;
	public float velocity = 5.0f;
	private Rigidbody2D rbody;
	#endregion

	void OnEnable()
	{
		// The Rigidbody2D is looked up on this object or its parents.
		rbody = GetComponentInParent<Rigidbody2D>();
		move = true;
	}

	void OnDisable()
	{
		move = false;
	}
		
	void Update()
	{
		if (move)
			rbody.velocity = new Vector2(velocity, rbody.velocity.y);
		else
			rbody.velocity = new Vector2(0, rbody.velocity.y);
	}
}
