/*
 * On spawn, scans a circle for colliders. When destroyCrates is set, it destroys Rigidbody2D
 * objects tagged Ground, and it detonates any TNT it finds, which spawns further explosions in a
 * chain. Its trigger then pushes the player or fake players through BombHurt, and instantKill
 * kills the real player.
 */
using UnityEngine;

public class TntExplosion : MonoBehaviour
{
    public float defaultPushForceX = 25f;
    public float defaultPushForceY = 25f;
    private float pushForceX;
    private float pushForceY;
    [HideInInspector]
    public bool instantKill;
    public bool destroyCrates;
    public GameObject cratesParticles;
    public GameObject cratesSound;
    
    public bool deadly;

    // POCZATEK TWORZENIA EKSPLOZJI

    private void Start()
    {
        Collider2D[] enemiesGround;
        // The radius is the CircleCollider2D radius value plus 5 when deadly, or plus 2 otherwise;
        // a radius of 1 scans 6 or 3 units.
        if (deadly)
            enemiesGround = Physics2D.OverlapCircleAll((Vector2)transform.position, GetComponent<CircleCollider2D>().radius + 5);
        else
            enemiesGround = Physics2D.OverlapCircleAll((Vector2)transform.position, GetComponent<CircleCollider2D>().radius + 2);


        foreach (Collider2D hit in enemiesGround)
        {
            if (destroyCrates)
            {
                Rigidbody2D rigidbody = hit.GetComponent<Rigidbody2D>();
                if (rigidbody && hit.gameObject.CompareTag("Ground"))
                {
                    // Particles and sound spawn at the explosion's position, once per destroyed
                    // crate.
                    Instantiate(cratesParticles, transform.position, transform.rotation);
                    Instantiate(cratesSound, transform.position, transform.rotation);
                    Destroy(hit.gameObject);
                }
            }
            TNT tnt = hit.GetComponent<TNT>();
            if (tnt)
            {
                tnt.Explode();
            }
        }

    }

    // KONIEC TWORZENIA EKSPLOZJI

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Fake_Player_1") || other.CompareTag("Fake_Player_2") || other.CompareTag("Fake_Player_3") || other.CompareTag("Player"))
        {
            PushPlayer(other.gameObject);
        }
    }

    private void PushPlayer(GameObject target)
    {
        // With the default 25 and 25 the push is (-37.5, 25), the same for the player and for fake
        // players.
        pushForceX = -defaultPushForceX * 1.5f;
        pushForceY = defaultPushForceY;

        if (target.CompareTag("Player"))
            StartCoroutine(PlayerAbilities.Instance.BombHurt(pushForceX, pushForceY, 1f));
        else
            StartCoroutine(target.GetComponent<FakePlayerAbilities>().BombHurt(pushForceX, pushForceY, 1f));


        // The kill goes to PlayerAbilities.Instance whichever target was pushed.
        if (instantKill)
            PlayerAbilities.Instance.Kill(true);

    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }

    public void TurnOffCollider()
    {
        GetComponent<CircleCollider2D>().enabled = false;
    }
}
