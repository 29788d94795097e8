/*
 * Plays water sounds through two AudioSources on the same object. The first plays splashes into or
 * out of water, and the second plays the underwater clip. The object needs at least two sources,
 * and Start must run before any play call.
 */
using UnityEngine;

public class WaterSound : MonoBehaviour
{
    private AudioSource[] audioSources;
    AudioSource audioJumping;
    AudioSource audioUnderwater;

    public AudioClip jumpIntoWaterClip;
    public AudioClip jumpOutOfWaterClip;
    public AudioClip underwaterClip;

    public bool playSplashSound = true;

    // Use this for initialization
    void Start()
    {
        audioSources = gameObject.GetComponents<AudioSource>();
        audioJumping = audioSources[0];
        audioUnderwater = audioSources[1];
    }

    public void JumpIntoWater()
    {
        // The pitch is picked between 0.9 and 1.1 on every call, so repeated splashes do not sound
        // identical.
        audioJumping.pitch = Random.Range(0.9f, 1.1f);
        audioJumping.clip = jumpIntoWaterClip;
        audioJumping.Play();
    }

    public void JumpOutOfWater()
    {
        audioJumping.pitch = Random.Range(0.9f, 1.1f);
        audioJumping.clip = jumpOutOfWaterClip;
        audioJumping.Play();
    }

    public void UnderwaterSound()
    {
        audioUnderwater.pitch = Random.Range(0.9f, 1.1f);
        audioUnderwater.clip = underwaterClip;
        audioUnderwater.Play();
    }

    public void UnderwaterSoundStop()
    {
        audioUnderwater.Stop();
    }
}
