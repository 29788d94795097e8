using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Caravan_second : MonoBehaviour
{
    float playerSpeed;
    float caravanaSpeed;
    float smoothVelocityX;
    float distanceToPlayer;

    public float smoothTime = 0.5f;
    public float targetDistanceToPlayer = 30f;
    public float maxDistanceToPlayer = 30f;

    Rigidbody2D rbody;
    Animator anim;

    bool moving = true;

    private void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        playerSpeed = PlayerAbilities.Instance.rigidbody2d.velocity.x;
        distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;

        if (moving)
        {
            CalculateDistanceToPlayer();
        }
        anim.SetFloat("wheelSpeed", caravanaSpeed / 10);//animate wheels depending on the caravana speed

        // Also runs while waiting for the player, so the caravan stops at speed 0. Skipped while
        // paused, so velocity is not rewritten at timeScale 0.
        if (Time.timeScale != 0)
        {
            Move();
        }
    }

    void CalculateDistanceToPlayer()
    {
        if (distanceToPlayer > targetDistanceToPlayer)//too far away from the player
        {
            if (distanceToPlayer > maxDistanceToPlayer)//too far
            {
                moving = false;
                StartCoroutine(WaitForPlayer());
            }
            else//not too far
            {
                caravanaSpeed = Mathf.SmoothDamp(rbody.velocity.x, playerSpeed - 3, ref smoothVelocityX, smoothTime);
                if (caravanaSpeed <= 3f)
                {
                    caravanaSpeed = 3f;
                }
            }
        }
        else if (distanceToPlayer <= targetDistanceToPlayer)//if caravana is where it le at
        {
            // Within two thirds of the target, e.g. 20 units for a target of 30, it pulls ahead
            // faster at the player's speed plus 6.
            if (distanceToPlayer <= targetDistanceToPlayer / 1.5f)
            {
                caravanaSpeed = Mathf.SmoothDamp(rbody.velocity.x, playerSpeed + 6, ref smoothVelocityX, smoothTime);
                if (caravanaSpeed <= 3f)
                {
                    caravanaSpeed = 3f;
                }
            }
            else
            {
                caravanaSpeed = Mathf.SmoothDamp(rbody.velocity.x, playerSpeed + 3, ref smoothVelocityX, smoothTime);
                if (caravanaSpeed <= 3f)
                {
                    caravanaSpeed = 3f;
                }
            }
        }
    }

    IEnumerator WaitForPlayer()//stop moving until player is close
    {
        while (distanceToPlayer > targetDistanceToPlayer)
        {
            caravanaSpeed = 0;
            yield return null;
        }
        moving = true;
    }

    void Move()//move caravana with velocity
    {
        rbody.velocity = new Vector2(caravanaSpeed, rbody.velocity.y);
    }
}
