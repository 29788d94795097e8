/*
 * Keeps a platform's animation off until the player is within 70 units along x, then plays it from
 * a random point at a random speed. On the scene named "Win", Start plays it at once. Otherwise
 * Start launches SetPlatformActive, which checks every 2 seconds and, once the platform is active,
 * hands over to SetPlatformUnactive, which checks every second and turns the animation off after
 * the player has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloatingPlatform : MonoBehaviour {

	private GameObject player;
    private Animation anim;

    // Use this for initialization
    void Start () {

        anim = GetComponent<Animation>();
        anim.enabled = false;
        player = GameObject.FindGameObjectWithTag("Player");

        if (Application.loadedLevelName == "Win")
        {
            StartPlatformOnWin();
        }
        else
            StartCoroutine("SetPlatformActive");

    }

    IEnumerator SetPlatformActive()
    {
        bool runFunction = true;
        Animation anim = GetComponent<Animation>();

        while (runFunction)
        {
            // Positive while the platform is ahead of the player. For example, platform x 100 and
            // player x 40 give 60, which is not above 70, so the platform activates.
            float distanceToPlayer = transform.position.x - player.gameObject.transform.position.x;

            if (distanceToPlayer > 70)
            {
                anim.enabled = false;

                if (distanceToPlayer < -20)
                {
                    runFunction = false;
                }
            }
            else
            {
                anim.enabled = true;
                // Each platform gets a random start time and a speed between 0.8 and 1, so
                // platforms move out of step.
                anim["FloatingPlatform"].time = Random.Range(0, anim["FloatingPlatform"].length);
                anim["FloatingPlatform"].speed = Random.Range(0.8f, 1f);
                runFunction = false;
                StartCoroutine("SetPlatformUnactive");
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

            // Below -20 means the player is more than 20 units past the platform, which ends this
            // loop for good.
            if (distanceToPlayer < -20)
            {
                runFunction = false;
                anim.enabled = false;

            }
        }
    }

    private void StartPlatformOnWin()
    {
        anim.enabled = true;
        anim["FloatingPlatform"].time = Random.Range(0, anim["FloatingPlatform"].length);
        anim["FloatingPlatform"].speed = Random.Range(0.8f, 1f);
    }
}
