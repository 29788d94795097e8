/*
 * Picks one random clip for each of two AudioSources at Start and plays them on request. Source 0
 * carries the add-coin sound and source 1 the pickup sound, so the object needs at least two
 * AudioSources and both clip arrays need entries.
 */
using UnityEngine;

public class CoinSound : MonoBehaviour
{
    public AudioClip[] addCoinSound;
    public AudioClip[] pickupSound;

    private int whichSound;
    private AudioSource[] audioSource;

    private void Start()
    {
        audioSource = gameObject.GetComponents<AudioSource>();

        whichSound = Random.Range(0, addCoinSound.Length);
        audioSource[0].clip = addCoinSound[whichSound];

        whichSound = Random.Range(0, pickupSound.Length);
        audioSource[1].clip = pickupSound[whichSound];
    }

    public void PlayAddCoin()
    {
        audioSource[0].Play();
    }

    public void PlayPickupSound()
    {
        audioSource[1].Play();
    }
}
