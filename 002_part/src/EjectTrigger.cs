/*
 * Moves the spikes object when the public Ejecting coroutine is started. Each enabled direction
 * runs in turn (up, down, left, then right), each covering about howFar units at 0.1 units per
 * frame. After that, flamesObject is switched on if it is assigned.
 */
using System.Collections;
using UnityEngine;

public class EjectTrigger : MonoBehaviour 
{
    public float howFar;
    public bool up, down, left, right, flames;
    public GameObject spikes, flamesObject;

    public IEnumerator Ejecting()
    {

        // The direction flags are not exclusive. With up and right both set, the spikes rise
        // howFar and then move right howFar.
        if(up)
        {
            float timer = 0;
            while (timer < howFar)
            {
                spikes.transform.Translate(0, 0.1f, 0);
                yield return null;
                timer += 0.1f;
            }
        }

        if (down)
        {
            float timer = 0;
            while (timer < howFar)
            {
                spikes.transform.Translate(0, -0.1f, 0);
                yield return null;
                timer += 0.1f;
            }
        }

        if (left)
        {
            float timer = 0;
            while (timer < howFar)
            {
                spikes.transform.Translate(-0.1f, 0, 0);
                yield return null;
                timer += 0.1f;
            }
        }

        if (right)
        {
            float timer = 0;
            while (timer < howFar)
            {
                spikes.transform.Translate(0.1f, 0, 0);
                yield return null;
                timer += 0.1f;
            }
        }

        if(flamesObject != null)
        {
            flamesObject.SetActive(true);
        }
    }
}
