/*
 * Plays a randomly chosen clip from audioClips at a random pitch on this object's AudioSource, and
 * stops it on request.
 */
using UnityEngine;

public class WindWhistleScript : MonoBehaviour
{
    public AudioClip[] audioClips;

    AudioSource audioSource;

    public float pitchMin;
    public float pitchMax;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayWindSound()
    {
        audioSource.pitch = Random.Range(pitchMin, pitchMax);

        // The int Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
        // come up.
        audioSource.clip = audioClips[Random.Range(0, audioClips.Length)];
        audioSource.Play();
    }

    public void StopWindSound()
    {
        audioSource.Stop();
    }
}
