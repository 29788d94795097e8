/*
 * Plays one random sound, once per object, on the first frame it moves vertically while the player
 * is within one unit of it horizontally.
 */
using UnityEngine;

public class Tooth : MonoBehaviour
{
    private Rigidbody2D rbody;
    private bool soundPlayed;
    private AudioSource audioSource;
    public AudioClip[] clips;

    // Start is called before the first frame update
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        rbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        float distance = PlayerAbilities.Instance.transform.position.x - transform.position.x;

        // distance is the player's x minus this x, so the window lies strictly between -1 and 1;
        // soundPlayed limits this to a single play.
        if (rbody.velocity.y != 0 && !soundPlayed && distance > -1 && distance < 1)
        {
            soundPlayed = true;
            PlaySound();
        }
    }

    public void PlaySound()
    {
        bool randomClip = true;

        if (randomClip)
        {
            // With no clips nothing plays; int Random.Range excludes its upper bound, so the index
            // stays valid.
            if (clips.Length > 0)
            {
                int rnd = Random.Range(0, clips.Length);
                AudioClip clip = clips[rnd];
                audioSource.pitch = Random.Range(0.8f, 1.15f);
                audioSource.volume = 0.55f;
                audioSource.clip = clip;
                audioSource.Play();
            }

        }

    }
}
