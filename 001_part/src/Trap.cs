/*
 * Thrown projectile that tracks its x offset from the thrower and destroys itself after lifeTime
 * seconds. TrapTrigger calls StickToGround on ground contact and CatchPlayer on players, and each
 * acts only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Trap : MonoBehaviour
{


    [SerializeField]
    private float lifeTime = 5;
    private float age;
    private bool onGround;
    [HideInInspector]
    public Transform throwingPlayer;
    [HideInInspector]
    public float distanceFromThrowingPlayer;
    private Collider2D projectileCollider;
    [HideInInspector]
    public Transform player;
    private Animator anim;
    private Rigidbody2D rbody;
    private bool canKill = true;
    public ProjectileTrigger projectileTrigger;

    // Start is called before the first frame update
    private void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        anim.SetFloat("AnimationSpeed", Random.Range(0.8f, 1.2f));
    }

    // Update is called once per frame
    private void Update()
    {
        // throwingPlayer must be set before the first Update; a trap at x 10 thrown from x 12
        // reads -2, which TrapTrigger accepts for a catch.
        distanceFromThrowingPlayer = transform.position.x - throwingPlayer.position.x;

        age += Time.deltaTime;
        if (age > lifeTime)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Destroys the caught object, then freezes the trap and plays the stick animation; canKill
    /// allows only one catch.
    /// </summary>
    public void CatchPlayer(Transform _player)
    {
        if (canKill)
        {
            Destroy(_player.gameObject);
            canKill = false;
            anim.SetBool("StickToPlayer", true);
            rbody.bodyType = RigidbodyType2D.Static;
        }
    }

    /// <summary>
    /// Making the body static stops it falling or being pushed once it lands.
    /// </summary>
    public void StickToGround()
    {
        if (!onGround)
        {
            onGround = true;
            rbody.bodyType = RigidbodyType2D.Static;
            anim.SetBool("StickToGround", true);
        }
    }

    private IEnumerator WaitAndOnGroundDestroy()
    {
        yield return new WaitForSeconds(3);
        anim.SetBool("StickToGround", false);
    }

    private IEnumerator WaitAndReleaseThePlayer()
    {
        yield return new WaitForSeconds(1.6f);
        anim.SetBool("StickToPlayer", false);
    }

    public void DestroyObject()
    {
        Destroy(gameObject);
    }

}
