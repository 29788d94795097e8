/*
 * Keeps Animation and LocalAnimation off while the object is more than 70 units ahead of the
 * player in x, checking every two seconds. Once it is within range, it turns both on and switches
 * to a one-second check. That check destroys the object after it falls behind the player by more
 * than distanceToDeactivate, which is -20 by default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeTopSmartTurnOn : MonoBehaviour
{
    private Animation anim;
    private LocalAnimation localAnimation;
    private float distanceToPlayer;
    public float distanceToDeactivate = -20;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
        localAnimation = GetComponent<LocalAnimation>();
        distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;

        // The far branch doesn't disable the components here; ActivationMode runs its first pass
        // as soon as it starts and does that before its first wait.
        if (distanceToPlayer > 70)
        {
            StartCoroutine(ActivationMode());
            if (distanceToPlayer < -20)
            {
                Destroy(gameObject);
                return;
            }
        }
        else
        {
            anim.enabled = true;
            localAnimation.enabled = true;
            StartCoroutine(DeactivationMode());
        }

    }

    private IEnumerator ActivationMode()
    {
        bool runFunction = true;
        while (runFunction)
        {
            float distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;
            if (distanceToPlayer > 70)
            {
                anim.enabled = false;
                localAnimation.enabled = false;
                if (distanceToPlayer < -20)
                {
                    Destroy(gameObject);
                    yield break;
                }
            }
            else
            {
                anim.enabled = true;
                localAnimation.enabled = true;
                runFunction = false;
                // The activation loop ends after its current wait, so only the deactivation loop
                // continues.
                StartCoroutine(DeactivationMode());
            }
            yield return new WaitForSeconds(2);
        }

    }
    
    private IEnumerator DeactivationMode()
    {
        bool runFunction = true;
        while (runFunction)
        {
            yield return new WaitForSeconds(1);
            float distanceToPlayer = transform.position.x - PlayerAbilities.Instance.gameObject.transform.position.x;
            // With the default -20, a tree at x 100 is removed once the player passes x 120.
            if (distanceToPlayer < distanceToDeactivate)
            {
                Destroy(gameObject);
                enabled = false;
            }
        }
    }
}
