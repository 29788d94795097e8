/*
 * Drives a fish that lunges sideways at the player. StartMoving turns on the jaw and the attack
 * trigger and makes the body Kinematic, so FixedUpdate can shift it with Translate. Update ends
 * the attack once the fish passes the stop transform. EatingFishAttackTrigger calls EatPlayer on
 * contact, and KillPlayer kills the player only if the player is still inside that trigger.
 * StopMoving freezes the body and destroys the fish at once or after timeToTurnOff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EatingFish : MonoBehaviour
{
    Animator anim;
    Rigidbody2D rigiBody;

    EatingFishAttackTrigger fishTrigger;
    [HideInInspector]
    public bool attacking;
    [HideInInspector]
    public bool canEat;
    [HideInInspector]
    public bool moving;



    public float speed;
    public bool movingLeft = true;

    public bool instatTurnOffAfterStop;
    public Transform stop;
    GameObject jawCollider;
    public float timeToTurnOff = 5f;
    public GameObject particles;
    ParticleSystem particleSys;

    private void OnEnable()
    {
        // Components are found through the fixed child paths "Body/AttackTrigger" and
        // "Body/Jaw/JawCollider". Both start disabled, so nothing can bite before StartMoving.
        anim = GetComponent<Animator>();
        rigiBody = GetComponent<Rigidbody2D>();
        fishTrigger = transform.Find("Body/AttackTrigger").GetComponent<EatingFishAttackTrigger>();
        fishTrigger.GetComponent<BoxCollider2D>().enabled = false;

        particleSys = GetComponentInChildren<ParticleSystem>();
        particleSys.Stop();

        jawCollider = transform.Find("Body/Jaw/JawCollider").gameObject;
        jawCollider.SetActive(false);
        //jakis animation time, tak zeby nie wygladaly normalnie,wiadomo komary
        anim.Play("EatingFishIdle", 0, Random.Range(0f, 1f));
    }
    void Update()
    {
        if (moving)
        {

            // Moving right, the attack stops once x passes stop.x. Moving left, it stops once x
            // falls below stop.x; for example, with stop.x at 2 and the fish at 1.9, 2 − 1.9 = 0.1
            // > 0. StopAttacking does not clear moving, so translation continues.
            if (!movingLeft)
            {
                if (transform.position.x - stop.position.x > 0)
                {
                    StopAttacking();

                }
            }
            else
            {
                if (stop.position.x - transform.position.x > 0)
                {
                    StopAttacking();

                }
            }

        }


        // The animator's "attacking" bool follows the field every frame.
        anim.SetBool("attacking", attacking);
    }
    private void FixedUpdate()
    {
        // Skipped while the game is paused. Translate is not scaled by deltaTime, so speed is a
        // distance per physics step.
        if (moving && Time.timeScale != 0)
        {
            Move();
        }

    }
    void Move()
    {
        if (movingLeft)
        {
            transform.Translate(-speed, 0, 0);
        }
        else
        {
            transform.Translate(-speed, 0, 0);
        }
    }
    public void StartMoving()
    {
        moving = true;
        jawCollider.SetActive(true);
        fishTrigger.GetComponent<BoxCollider2D>().enabled = true;



        // A Kinematic body ignores gravity and forces, so Translate alone moves it.
        rigiBody.bodyType = RigidbodyType2D.Kinematic;
    }
    public void StopMoving()
    {
        moving = false;

        rigiBody.bodyType = RigidbodyType2D.Static;
        // If instatTurnOffAfterStop is set, the fish is destroyed at once. Otherwise the coroutine
        // runs with destroy false, which only destroys the fish if the player is alive when the
        // timer ends.
        if (instatTurnOffAfterStop)
        {
            Destroy(this.gameObject);
        }
        else
        {
            StartCoroutine(WaitAndTurnOff(false));
        }

    }

    public void StopMovingAfterEat()
    {
        moving = false;
        rigiBody.bodyType = RigidbodyType2D.Static;
    }

    public void CanEat()
    {
        canEat = true;
    }
    public void TurnOnParticles()
    {
        particleSys.Play();
    }
    public void TurnOffParticles()
    {
        particleSys.Stop();
    }
    public void StartAttacking()
    {
        attacking = true;
    }

    public void StopAttacking()
    {
        jawCollider.SetActive(false);
        fishTrigger.GetComponent<BoxCollider2D>().enabled = false;
        attacking = false;
    }
    public void EatPlayer()
    {
        anim.SetTrigger("eat");
        attacking = false;
    }
    /// <summary>
    /// If the player is still inside the attack trigger, it is killed and the fish is forced to be
    /// destroyed after 4 seconds. Either way the colliders are switched off, playerEaten is set,
    /// and this component is disabled, which stops Update and FixedUpdate.
    /// </summary>
    public void KillPlayer()
    {

        jawCollider.SetActive(false);
        if (fishTrigger.inCollider)
        {
            PlayerAbilities.Instance.KillNotByAMonster(false);
            timeToTurnOff = 4f;
            StartCoroutine(WaitAndTurnOff(true));
        }
        StopAttacking();
        fishTrigger.GetComponent<BoxCollider2D>().enabled = false;
        anim.SetBool("playerEaten", true);

        this.enabled = false;
    }

    IEnumerator WaitAndTurnOff(bool destroy)
    {
        yield return new WaitForSeconds(timeToTurnOff);
        // When destroy is false and the player is dead at that moment, the fish is left in the
        // scene.
        if (!PlayerAbilities.Instance.dead || destroy)
        {
            Destroy(this.gameObject);
        }
    }
}
