/*
 * A thrown projectile that is destroyed after lifeTime seconds, tracks how far it has moved to the
 * right of its thrower, and can stick to a player it hits or to the ground. ProjectileTrigger
 * calls StickToPlayer and StickToGround, and a projectile stuck to a target follows that target's
 * position each frame. Animator bools drive the stick animations, and DestroyProjectile removes it
 * on request.
 */
using System.Collections;
using UnityEngine;

public class Projectile : MonoBehaviour
{
    Rigidbody2D rbody;

    float age;
    [SerializeField]
    float lifeTime = 5;
    private bool onGround = false;
    [HideInInspector]
    public Transform throwingPlayer;
    [HideInInspector]
    public float distanceFromThrowingPlayer;
    private bool canKill = true;
    private Collider2D projectileCollider;

    [HideInInspector]
    public Transform player;

    private Animator anim;

    public ProjectileTrigger projectileTrigger;

    // Use this for initialization
    void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        anim.SetFloat("AnimationSpeed", Random.Range(0.8f, 1.2f));
    }

    // Update is called once per frame
    void Update()
    {
        // Signed x offset from the thrower, read by ProjectileTrigger; throwingPlayer must be set
        // before the first Update.
        distanceFromThrowingPlayer = transform.position.x - throwingPlayer.position.x;

        age += Time.deltaTime;
        // Age counts up with frame time, so a lifeTime of 5 removes the projectile after about 5
        // s, even while it is stuck.
        if (age > lifeTime)
        {
            Destroy(gameObject);
        }

        if (player)
        {
            transform.position = player.position;
        }
    }


    public void StickToPlayer(Transform _player)
    {
        // canKill lets the hit happen only once; later triggers are ignored.
        if (canKill)
        {
            player = _player;


            // The human player is hurt through a coroutine started by name on PlayerAbilities; any
            // other target gets ProjectileHit on its FakePlayerAbilities.
            if (player.CompareTag("Player"))
            {
                PlayerAbilities.Instance.StartCoroutine("Hurt");
            } else
            {
                player.gameObject.GetComponent<FakePlayerAbilities>().ProjectileHit();
            }


            canKill = false;

            anim.SetBool("StickToPlayer", true);

            // Kinematic, so physics stops moving it while Update pins it to the player.
            rbody.isKinematic = true;


            StartCoroutine(WaitAndDestroy());
        }

    }

    public void StickToGround()
    {
        if (!onGround)
        {
            onGround = true;

            // Becomes static with its box collider off, so it stays where it landed.
            rbody.bodyType = RigidbodyType2D.Static;
            GetComponent<BoxCollider2D>().enabled = false;

            anim.SetBool("StickToGround", true);
        }
    }


    IEnumerator WaitAndOnGroundDestroy()
    {
        yield return new WaitForSeconds(3f);
        anim.SetBool("StickToGround", false);
    }

    IEnumerator WaitAndDestroy()
    {
        // Clears the stick flag after 1 s, letting the animator leave that state.
        yield return new WaitForSeconds(1f);
        anim.SetBool("StickToPlayer", false);
    }

    public void DestroyProjectile()
    {
        Destroy(gameObject);
    }

}
