/*
 * Keeps a fish and its electricity hidden while the player is far away and shows them once the
 * player comes near. When move is set, it swims the spikes object along X by speed per physics
 * step until howFar is covered. At the end the fish stops swimming and its electricity and
 * collider come on. Three seconds later the object switches off if the player is more than 15
 * units past it. Distances are this object's X minus the player's X, so a positive value means the
 * fish is ahead.
 */
using System.Collections;
using UnityEngine;

public class EjectTriggerFish : MonoBehaviour 
{
    public Animator anim;
    
    public float speed = 0.2f;
    public float howFar;
    public bool start = true;
    public GameObject spikes, electricity;
    public bool stop;

    GameObject player;
    float distanceToPlayer;
    GameObject fish;
    float timer;
    public bool move;
    bool inicialFishActivation;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

        fish = spikes.transform.Find("RybaCygan").gameObject;

        // Example: a fish at x 100 with the player at x 50 gives 50, so both parts are hidden and
        // FishTurnOn starts polling. Its wider 60-unit limit shows them on the first check.
        if (distanceToPlayer < -30 || distanceToPlayer > 30)
        {
            fish.SetActive(false);
            electricity.SetActive(false);

            if (distanceToPlayer > 30)
            {
                StartCoroutine("FishTurnOn");
            }
        }
        else
        {
            fish.SetActive(true);
            electricity.SetActive(true);

            if (start)
            {
                anim.SetBool("start", true);
            }
        }
    }

    void FixedUpdate()
    {
        if (move && Time.timeScale != 0)
        {
            Move();
        }
    }

    void Move()
    {
        if (!fish.activeSelf)
        {
            fish.SetActive(true);

            // Stops the polling so it cannot hide the fish again once movement has begun.
            StopCoroutine("FishTurnOn");

            start = true;
        }

        if (!inicialFishActivation)
        {
            anim.SetBool("swim", true);
            electricity.SetActive(false);

            inicialFishActivation = true;
        }

        if (timer < howFar)
        {
            spikes.transform.Translate(speed, 0, 0);
            timer += speed;
        }
        else
        {
            anim.SetBool("swim", false);
            electricity.SetActive(true);
            electricity.transform.Find("Collider").GetComponent<BoxCollider2D>().enabled = true;

            StartCoroutine("WaitAndTurnOff");
            move = false;
        }
    }

    IEnumerator WaitAndTurnOff()
    {
        yield return new WaitForSeconds(3);

        distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

        // This check runs only once. If the player is not yet 15 units past, the object stays
        // active.
        if (distanceToPlayer < -15)
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator FishTurnOn()
    {
        bool run = true;
        while (run)
        {
            // Measured before the one-second wait, so each decision uses a distance up to a second
            // old.
            distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

            yield return new WaitForSeconds(1);
            if (distanceToPlayer > 60)
            {
                fish.SetActive(false);
                electricity.SetActive(false);
            }
            else
            {
                fish.SetActive(true);
                electricity.SetActive(true);
                if (start)
                {
                    anim.SetBool("start", true);
                }
                run = false;
            }
        }
    }
}
