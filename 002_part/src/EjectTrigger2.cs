/*
 * Runs a one-time effect on the spikes object when the public Ejecting coroutine is started. Each
 * enabled flag in turn moves, rotates or scales the object by speed per frame until about howFar
 * has been covered. Then the Animator trigger fires if macki is set, and the chosen clip plays at
 * a random volume. The lunched flag makes any later start do nothing.
 */
using System.Collections;
using UnityEngine;

public class EjectTrigger2 : MonoBehaviour 
{
    /// <summary>
    /// Holds SmoothDamp's velocity state, kept across frames and shared by the rotate and
    /// rotateDown loops.
    /// </summary>
    private float Velocity;

    public float speed = 0.2f;
    public float howFar;
    public bool up, down, left, right, rotate, rotateDown, suck, suckHorinzontal, spitOut, macki, turnOffAfterSuck;
    public GameObject spikes;
    public AudioClip[] clips;

    AudioSource audioSource;

    /// <summary>
    /// Set before the first yield, so a second Ejecting started while the first is still running
    /// also returns at once.
    /// </summary>
    bool lunched;

    float smoothTime = 0.1f;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // clips needs at least one entry. The clip is chosen once here and used for the single
        // play in Ejecting.
        audioSource.clip = clips[Random.Range(0, clips.Length)];
    }

    public IEnumerator Ejecting()
    {
        if (!lunched)
        {
            lunched = true;
            if (up)
            {
                float timer = 0;
                // speed must be positive for these loops to end. With speed 0.2 and howFar 1, the
                // loop runs five frames and moves 1 unit.
                while (timer < howFar)
                {
                    spikes.transform.Translate(0, speed, 0);
                    yield return null;
                    timer += speed;
                }
            }

            if (down)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    spikes.transform.Translate(0, -speed, 0);
                    yield return null;
                    timer += speed;
                }
            }

            if (left)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    spikes.transform.Translate(-speed, 0, 0);
                    yield return null;
                    timer += speed;
                }
            }

            if (right)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    spikes.transform.Translate(speed, 0, 0);
                    yield return null;
                    timer += speed;
                }
            }

            if (rotate)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    // Each frame adds the SmoothDamp output as a further world-space Z rotation
                    // rather than setting an angle. The input is the quaternion's z component, not
                    // an angle in degrees.
                    float newPosition = Mathf.SmoothDamp(spikes.transform.rotation.z, -90, ref Velocity, smoothTime);
                    spikes.transform.Rotate(spikes.transform.rotation.x, spikes.transform.rotation.y, newPosition, Space.World);
                    yield return null;
                    timer += speed;
                }
            }

            if (rotateDown)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    float newPosition = Mathf.SmoothDamp(spikes.transform.rotation.z, 90, ref Velocity, smoothTime);
                    spikes.transform.Rotate(spikes.transform.rotation.x, spikes.transform.rotation.y, newPosition, Space.World);
                    yield return null;
                    timer += speed;
                }
            }

            if (suck)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    // Shrinks X by half as much as Y each frame. With speed 0.2 and howFar 1, five
                    // frames take 0.5 off X and 1 off Y.
                    spikes.transform.localScale -= new Vector3(speed / 2, speed, 0);
                    yield return null;
                    timer += speed;
                }
                if(turnOffAfterSuck)
                {
                    spikes.SetActive(false);
                }
            }

            if (suckHorinzontal)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    spikes.transform.localScale -= new Vector3(speed, speed / 2, 0);
                    yield return null;
                    timer += speed;
                }
                if (turnOffAfterSuck)
                {
                    spikes.SetActive(false);
                }
            }

            if (spitOut)
            {
                float timer = 0;
                while (timer < howFar)
                {
                    spikes.transform.localScale += new Vector3(0, speed, 0);
                    yield return null;
                    timer += speed;
                }
            }

            if(macki)
            {
                gameObject.GetComponent<Animator>().SetTrigger("wysuniecie");
            }
            // The sound plays after every enabled effect has finished, and it also plays when no
            // flag was set.
            audioSource.volume = Random.Range(0.5f, 0.7f);
            audioSource.Play();
        }
    }
}
