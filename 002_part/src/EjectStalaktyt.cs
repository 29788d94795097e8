/*
 * Fires the "Start" trigger on this object's Animator when Eject is called.
 */
using UnityEngine;

public class EjectStalaktyt : MonoBehaviour
{
    public void Eject()
    {
        gameObject.GetComponent<Animator>().SetTrigger("Start");
    }
}
