/*
 * Starts a worm's Idle state at a random speed and point and plays a random clip on enable;
 * EndAnimation fires the End trigger.
 */
using UnityEngine;

public class GutWormAnimation : MonoBehaviour {

    public AudioClip[] clips;
    AudioSource audioSource;
    Animator anim;
    // Use this for initialization
    void OnEnable () {
        anim = GetComponent<Animator>();
        anim.SetFloat("AnimationSpeed", Random.Range(1.2f, 2.8f));
        // Starts Idle on layer 0 at a random normalized time between 0.1 and 1, so copies enabled
        // together start out of step.
        anim.Play("Idle", 0, Random.Range(0.1f, 1f));
        audioSource = GetComponent<AudioSource>();
        PlaySound();
    }

    public void EndAnimation()
    {
        anim.SetTrigger("End");
    }
    public void PlaySound()
    {
        if (clips.Length != 0)
        {
            int which = Random.Range(0, clips.Length);
            AudioClip clip = clips[which];

            audioSource.pitch = Random.Range(0.8f, 1.15f);
            audioSource.volume = 0.4f - Random.Range(0, 0.15f);
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
