/*
 * Pulls the player toward pullInPoint after the player enters its trigger. FixedUpdate eases the
 * player's position toward that point while movePlayer is set, and StopPulling clears the flag
 * after a delay. A deadly hole plays a random end sound, turns off the parent's particle emission,
 * tells PlayerAbilities the player was eaten, and then freezes and hides the player's body. A
 * harmless hole re-enables PlayerAbilities afterwards instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PullingHole : MonoBehaviour
{
    public bool deadly = true;
    public Transform pullInPoint;
    public float pullingSpeedX = 0.2f;
    public float pullingSpeedY = 0.2f;
    private bool movePlayer = false;
    private Transform player;

    private float smoothVelocityX;
    private float smoothVelocityY;

    public AudioClip[] endSound;

    void Start()
    {
        // Caches the player singleton's transform once; the hole moves that transform directly.
        player = PlayerAbilities.Instance.transform;
        
    }

    void FixedUpdate()
    {
        if (movePlayer)
        {
            MovePlayer();
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (deadly)
            {
                Debug.Log("zabij dziura");
                AudioSource sfx = GetComponentInParent<AudioSource>();
                sfx.volume = 1f;
                // Integer Random.Range excludes the upper bound, so any of the clips can be
                // picked.
                sfx.clip = endSound[Random.Range(0, endSound.Length)];
                sfx.Play();
                sfx.loop = false;
                var emission = transform.parent.GetComponentInChildren<ParticleSystem>().emission;
                emission.enabled = false;

                PlayerAbilities.Instance.EatenByHole();
                movePlayer = true;
                StartCoroutine(StopPulling());

            }
            else
            {
                movePlayer = true;
                StartCoroutine(StopPulling());
            }
        }
    }

    private void MovePlayer()
    {
        Vector2 smoothingVector;
        // pullingSpeedX and pullingSpeedY act as SmoothDamp times per axis, so smaller values pull
        // faster.
        smoothingVector.x = Mathf.SmoothDamp(player.position.x, pullInPoint.position.x, ref smoothVelocityX, pullingSpeedX);
        smoothingVector.y = Mathf.SmoothDamp(player.position.y, pullInPoint.position.y, ref smoothVelocityY, pullingSpeedY);


        player.position = smoothingVector;
    }

    private IEnumerator StopPulling()
    {
        if (deadly)
        {
            // Pulling lasts 1 s; then the rigidbody is made static and the body hidden, so the
            // player stays in the hole.
            yield return new WaitForSeconds(1f);
            movePlayer = false;
            PlayerAbilities.Instance.rigidbody2d.bodyType = RigidbodyType2D.Static;
            PlayerAbilities.Instance.body.SetActive(false);
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            movePlayer = false;
            PlayerAbilities.Instance.enabled = true;
        }
    }
}
