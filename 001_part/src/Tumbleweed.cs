/*
 * Rolls along x at a fixed speed while moving is set and the game isn't paused, keeping its y
 * velocity so gravity still acts. It destroys itself once it trails the player by more than
 * deactivationDistance. On player contact it spawns particles, hurts the player through HurtScript
 * and disappears.
 */
using UnityEngine;

public class Tumbleweed : MonoBehaviour
{
    public bool randomRotation = true;
    public float speed = 0.1f;
    public bool moving;
    private Rigidbody2D rbody;
    public GameObject tumbleweedParticle;
    public float deactivationDistance = -30;
    private float distanceToPlayer;

    // Start is called before the first frame update
    private void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        if (randomRotation)
        {
            // The int overload gives a whole angle from 0 to 359.
            gameObject.transform.Rotate(0, 0, Random.Range(0, 360));
        }
    }

    private void FixedUpdate()
    {
        if (moving && Time.timeScale != 0)
        {
            Move();
        }
    }

    private void Update()
    {
        // The check uses the previous frame's distance; that starts at 0, above the -30 default,
        // so the first frame measures it.
        if (distanceToPlayer > deactivationDistance)
        {
            distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Instantiate(tumbleweedParticle, transform.position, Quaternion.identity);
            GetComponent<HurtScript>().Hurt(collision);
            Destroy(gameObject);
        }
    }

    private void Move()
    {
        rbody.velocity = new Vector2(speed, rbody.velocity.y);
    }
}
