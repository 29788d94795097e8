/*
 * Flies along the direction the cowboy sets before its first frame, at speed 45 for a unit
 * direction; hitting the player or ground spawns bulletHit and destroys it, and a player hit also
 * starts the player's Hurt coroutine by name.
 */
using UnityEngine;

public class CaravanCowBoyBullet : MonoBehaviour
{   
    Rigidbody2D rbody;
    [HideInInspector]
    public Vector2 direction;
    public GameObject bulletHit;
    float speed = 45;

    private void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        rbody.velocity = direction * speed;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.GetComponent<PlayerAbilities>().StartCoroutine("Hurt");
            Instantiate(bulletHit, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        else if (collision.CompareTag("Ground"))
        {
            Instantiate(bulletHit, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
