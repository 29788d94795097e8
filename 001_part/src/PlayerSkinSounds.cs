/*
 * Plays the skin's sounds by name on one AudioSource. "scared" is guarded by a flag, so it sounds
 * once until the flag is cleared from outside. An unknown name plays nothing.
 */
using UnityEngine;

/// <summary>
/// The skin's voice. "scared" plays once until the runner clears playScaredSound.
/// </summary>
public class PlayerSkinSounds : MonoBehaviour
{
    public AudioClip scaredClip;
    public AudioClip fartClip;
    public AudioClip boosterFireClip;
    public AudioClip dashClip;
    public AudioClip happyClip;

    [HideInInspector]
    public bool playScaredSound;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(string sound)
    {
        switch (sound)
        {
            case "scared":
                // The flag is set before playing, so repeated "scared" requests stay silent until
                // the runner sets playScaredSound back to false.
                if (!playScaredSound)
                {
                    playScaredSound = true;
                    Play(scaredClip);
                }
                break;
            case "fart":
                Play(fartClip);
                break;
            case "boosterFire":
                Play(boosterFireClip);
                break;
            case "dash":
                Play(dashClip);
                break;
            case "happy":
                Play(happyClip);
                break;
        }
    }

    void Play(AudioClip clip)
    {
        // Setting the clip and calling Play cuts off whatever this source was playing, so a new
        // sound always replaces the last one.
        audioSource.clip = clip;
        audioSource.Play();
    }
}
