/*
 * Works like the floating platform, but also holds a physics body in its first child. The body
 * stays Static until the player is within range, then turns Dynamic as the animation starts with a
 * random phase and speed. SetPlatformActive checks every 2 seconds, and SetPlatformUnactive then
 * checks every second and destroys the whole object once the player is more than 20 units past.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloatingSnowPlatform : MonoBehaviour
{
    private GameObject player;
    private Animation anim;
    private Rigidbody2D rbody;

    // Use this for initialization
    void Start()
    {
        
        anim = GetComponent<Animation>();
        anim.enabled = false;

        player = GameObject.FindGameObjectWithTag("Player");
        // Needs at least one child, because the body is searched for in the first child's
        // hierarchy.
        rbody = transform.GetChild(0).GetComponentInChildren<Rigidbody2D>();
        rbody.bodyType = RigidbodyType2D.Static;

        StartCoroutine("SetPlatformActive");

         
    }

    IEnumerator SetPlatformActive()
    {
        bool runFunction = true;
        Animation anim = GetComponent<Animation>();

        while (runFunction)
        {
            float distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

            if (distanceToPlayer > 70)
            {
                anim.enabled = false;
            }

            // At exactly 70 neither branch runs, so checking continues. A platform already more
            // than 30 units behind the player is destroyed without ever activating.
            if (distanceToPlayer < 70) {
                if (distanceToPlayer < -30)
                {
                    Destroy(gameObject);
                }
                else
                {
                    anim.enabled = true;
                    anim["FloatingSnowPlatform"].time = Random.Range(0, anim["FloatingSnowPlatform"].length);
                    anim["FloatingSnowPlatform"].speed = Random.Range(0.8f, 1f);
                    rbody.bodyType = RigidbodyType2D.Dynamic;
                    runFunction = false;
                    StartCoroutine("SetPlatformUnactive");
                }
               
           }

            yield return new WaitForSeconds(2);
        }
        
    }

    IEnumerator SetPlatformUnactive()
    {
        bool runFunction = true;

        while (runFunction)
        {
            yield return new WaitForSeconds(1);
            float distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

            if (distanceToPlayer < -20)
            {
                Destroy(gameObject);

            }
        }
    }
}
