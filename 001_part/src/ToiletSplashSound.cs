/*
 * Plays this object's AudioSource each time a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class ToiletSplashSound : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
