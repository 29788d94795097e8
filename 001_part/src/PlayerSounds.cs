using UnityEngine;

/// <summary>
/// The runner's jump, hit and death sounds, a random clip of each kind on this object's AudioSource.
/// </summary>
public class PlayerSounds : MonoBehaviour
{
    public AudioClip[] jumpClips;
    public AudioClip[] hitClips;
    public AudioClip[] deathClips;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void JumpSound()
    {
        Play(jumpClips);
    }

    public void PlayHitSound()
    {
        Play(hitClips);
    }

    public void PlayDeathSound()
    {
        Play(deathClips);
    }

    void Play(AudioClip[] clips)
    {
        audioSource.clip = clips[Random.Range(0, clips.Length)];
        audioSource.pitch = Random.Range(0.9f, 1.1f);
        audioSource.Play();
    }
}
