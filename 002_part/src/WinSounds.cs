/*
 * Plays a given clip on the first AudioSource of this object that is not already playing, so
 * sounds can overlap up to the number of sources.
 */
using UnityEngine;

public class WinSounds : MonoBehaviour
{
    public AudioClip addingGreenBeanClip;
    public AudioClip addingGreenBeanClip2;
    public AudioClip showGreenBean;

    public AudioClip addingGoldBeanClip;

    public AudioClip progressBarClip;

    AudioSource[] allAudioSources;
    AudioSource[] greenBeanAudioSources;

    // Start is called before the first frame update
    void Start()
    {
        allAudioSources = gameObject.GetComponents<AudioSource>();
    }

    public void PlayBeanSound(AudioClip clip, float pitch)
    {
        // If every source is busy, the clip is not played.
        foreach (AudioSource a in allAudioSources)
        {
            if (!a.isPlaying)
            {
                a.clip = clip;
                // A pitch of 1 plays somewhere between 0.9 and 1.1.
                a.pitch = pitch + Random.Range(-0.1f, 0.1f);
                a.Play();
                break;
            }
        }
    }
}
