/*
 * Animates a fish that idles, farts or sits in a shitting pose, depending on Animator flags set
 * from its public options. Outside the win screen, it stays hidden with its Animator off while the
 * player is far and shows when the player comes near. When move is set it swims left by speed per
 * physics step, and it switches itself off once the player is 20 units past it. On the win screen
 * it skips every player distance check and starts animating at once.
 */
using System.Collections;
using UnityEngine;

public class FartingFish : MonoBehaviour 
{
    public Animator anim;

    public float randomFrom = 1.5f, randomTo = 2.5f;
    public float animationSpeed = 1;

    public bool move, fartingOnly, fartingOnlyAfterMove = true, shittingFromStart;

    public float speed = 0.2f;
    public float howFar;
    public bool animationStop = true, animationFromStart = true, randomSpeed = true;
    public GameObject fish, shit, fishBody;
    GameObject player;
    float distanceToPlayer;
    bool inicialFishActivation;
    float timer;
    public bool dontFartAfterShit, winScreen;

    void Start()
    {
        if(!winScreen)
        {
            player = GameObject.FindGameObjectWithTag("Player");

            distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

            // Overwrites any fishBody set in the Inspector, so fish needs a child named "Stincky".
            fishBody = fish.transform.Find("Stincky").gameObject;

            if (shit != null)
            {
                shit.SetActive(false);
            }

            // Beyond 30 units on either side the fish is hidden. Only a fish ahead of the player
            // polls to come back.
            if (distanceToPlayer < -30 || distanceToPlayer > 30)
            {
                fishBody.SetActive(false);
                anim.enabled = false;

                if (distanceToPlayer > 30)
                {
                    StartCoroutine("FishTurnOn");
                }
            }
            else
            {
                fishBody.SetActive(true);
                anim.enabled = true;

                if (animationFromStart)
                {
                    StartCoroutine("WaitAndStart");
                }
            }
        }
        else
        {
            fishBody = fish.transform.Find("Stincky").gameObject;

            fishBody.SetActive(true);
            anim.enabled = true;

            anim.SetBool("start", true);

            if (randomSpeed)
            {
                anim.speed = Random.Range(randomFrom, randomTo);
            }
            else
            {
                anim.speed = animationSpeed;
            }

            if (fartingOnly && !shittingFromStart)
            {
                anim.SetBool("fartingOnly", true);
            }
            else
            {
                anim.SetBool("fartingOnly", false);
            }

            if (shittingFromStart)
            {
                anim.SetBool("shittingIdle", true);
            }
        }
    }

    IEnumerator WaitAndStart()
    {
        // A random delay of 0 to 3 seconds keeps several fish from starting the same animation in
        // step.
        yield return new WaitForSeconds(Random.Range(0f, 3f));

        anim.SetBool("start", true);

        if (randomSpeed)
        {
            anim.speed = Random.Range(randomFrom, randomTo);
        }
        else
        {
            anim.speed = animationSpeed;
        }

        // shittingFromStart takes priority over fartingOnly: the fartingOnly bool is set only when
        // the fish does not start in the shitting pose.
        if (fartingOnly && !shittingFromStart)
        {
            anim.SetBool("fartingOnly", true);
        }
        else
        {
            anim.SetBool("fartingOnly", false);
        }

        if (shittingFromStart)
        {
            anim.SetBool("shittingIdle", true);
        }

        if (animationStop)
        {
            StartCoroutine("WaitAndTurnOff");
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
        // A hidden body is revealed here only when animationFromStart is false. Stopping
        // FishTurnOn keeps the poll from hiding it again.
        if (!animationFromStart && !fishBody.activeSelf)
        {
            fishBody.SetActive(true);
            anim.enabled = true;

            StopCoroutine("FishTurnOn");

            animationFromStart = true;
        }

        if (!inicialFishActivation)
        {
            if (randomSpeed)
            {
                anim.speed = Random.Range(randomFrom, randomTo);
            }
            else
            {
                anim.speed = animationSpeed;
            }

            anim.SetBool("swim", true);
            inicialFishActivation = true;
        }

        if (timer < howFar)
        {
            // Moves toward negative X in the fish's own space. With speed 0.2 and howFar 2, the
            // swim lasts about ten physics steps.
            fish.transform.Translate(-speed, 0, 0);
            timer += speed;
        }
        else
        {
            anim.SetBool("swim", false);

            if (fartingOnlyAfterMove)
            {
                anim.SetBool("fartingOnly", true);
            }

            // A win-screen fish has no player to measure the turn-off distance from.
            if (animationStop && !winScreen)
            {
                StartCoroutine("WaitAndTurnOff");
            }

            move = false;
        }
    }

    IEnumerator WaitAndTurnOff()
    {
        bool stop = false;
        while (!stop)
        {
            yield return new WaitForSeconds(2f);
            // The sign is the reverse of distanceToPlayer: a positive value means the player is to
            // the right, so 20 means the player has passed the fish by 20 units. The check repeats
            // every two seconds until that happens.
            float distance = player.transform.position.x - gameObject.transform.position.x;

            if (distance > 20)
            {
                gameObject.SetActive(false);
                stop = true;
            }
        }
    }

    IEnumerator FishTurnOn()
    {
        bool run = true;
        while (run)
        {
            distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

            // Uses an 80-unit limit, wider than the 30 used in Start, and checks before waiting,
            // so a fish within 80 units shows at once.
            if (distanceToPlayer > 80 )
            {
                fishBody.SetActive(false);
                anim.enabled = false;
            }
            else
            {
                fishBody.SetActive(true);
                anim.enabled = true;

                if (animationFromStart)
                {
                    anim.SetBool("start", true);
                }
                // Runs after the start bool is set, so a fish with shittingFromStart ends with
                // start false and shittingIdle true.
                if (shittingFromStart)
                {
                    anim.SetBool("shittingIdle", true);
                    anim.SetBool("start", false);
                }
                if (animationStop)
                {
                    StartCoroutine("WaitAndTurnOff");
                }
                run = false;
            }

            yield return new WaitForSeconds(1f);

        }
    }

    /// <summary>
    /// Shows the shit object, sets fartingOnly and dontFartAfterShit according to the options, and
    /// clears shittingIdle. shit must be assigned here, although Start allows it to be null.
    /// </summary>
    public void Shit()
    {
        shit.SetActive(true);
        if (fartingOnly)
        {
            anim.SetBool("fartingOnly", true);
        }
        if (dontFartAfterShit)
        {
            anim.SetBool("dontFartAfterShit", true);
        }
        anim.SetBool("shittingIdle", false);
    }
}
