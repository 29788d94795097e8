/*
 * A shot that keeps a fixed speed along its direction of flight and is destroyed after lifeTime
 * seconds or when it touches ground. It hurts at most one runner: the player through
 * PlayerAbilities' "Hurt" coroutine, any other runner through FakePlayerAbilities.
 * HomingProjectile reuses its tags, body and rescaling.
 */
using UnityEngine;

/// <summary>
/// The test opponent's fast shot: keeps speed along its flight and hurts the first runner it meets
/// that did not throw it, as Projectile does.
/// </summary>
public class FastProjectile : MonoBehaviour
{
    [HideInInspector]
    public MultiplayerFakeAbilities throwingPlayer;
    public float speed = 40f;
    [SerializeField]
    float lifeTime = 5;
    float age;
    bool canKill = true;
    protected Rigidbody2D rbody;
    protected static readonly string[] runnerTags = { "Player", "Fake_Player_1", "Fake_Player_2", "Fake_Player_3" };

    protected void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
    }

    protected virtual void FixedUpdate()
    {
        // Only the direction is kept. A velocity of (3, 4) becomes (0.6, 0.8) × 40 = (24, 32). A
        // zero velocity stays zero.
        rbody.velocity = rbody.velocity.normalized * speed;
    }

    protected void Update()
    {
        age += Time.deltaTime;
        if (age > lifeTime)
        {
            Destroy(gameObject);
        }
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ground"))
        {
            Destroy(gameObject);
        }
        else if (canKill && other.gameObject != throwingPlayer.gameObject && System.Array.IndexOf(runnerTags, other.tag) >= 0)
        {
            // Destroy takes effect only at the end of the frame, so this flag stops a second
            // overlap in the same frame from hurting again.
            canKill = false;
            if (other.CompareTag("Player"))
            {
                PlayerAbilities.Instance.StartCoroutine("Hurt");
            }
            else
            {
                other.GetComponent<FakePlayerAbilities>().ProjectileHit();
            }
            Destroy(gameObject);
        }
    }
}
