/*
 * Drives a worm's Animator and sound: on enable it sends wormStatus as State with ChangeState
 * raised and a random speed. PlaySound picks a random clip, pitch and volume.
 */
using UnityEngine;

public class GutWorm : MonoBehaviour
{

    public int wormStatus;
    AudioSource audioSource;
    public AudioClip[] clips;
    public bool withoutHalfOpen;

    void OnEnable()
    {
        audioSource = GetComponent<AudioSource>();
        SetState();
    }
    public void ChangeStateToFalse()
    {
        GetComponent<Animator>().SetBool("ChangeState", false);
    }

    public void SetState()
    {
        Animator anim = GetComponent<Animator>();
        anim.SetInteger("State", wormStatus);
        anim.SetBool("ChangeState", true);
        anim.SetFloat("AnimationSpeed", Random.Range(1.1f, 1.6f));
    }

    public void PlaySound()
    {
        int which = Random.Range(0, clips.Length);
        AudioClip clip = clips[which];

        audioSource.pitch = Random.Range(0.8f, 1.15f);
        // The float overload of Random.Range is used here, so volume falls between 0.25 and 0.4.
        audioSource.volume = 0.4f - Random.Range(0, 0.15f);
        audioSource.clip = clip;
        audioSource.Play();
    }
}
