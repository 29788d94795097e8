/*
 * Randomises an attached AudioSource's volume, clip, start position and pitch once in Start, then
 * plays it either at once or, when smartTurnOn is set, only after the player comes within range
 * along x. In smart mode, Update later stops all playback for good once the player has moved far
 * enough past. Playback is either a single Play or a coroutine that steps through the clips in
 * order with random pauses between them.
 */
using UnityEngine;
using System.Collections;

public class RandomSound : MonoBehaviour {

	private AudioSource audioSource;
	public bool randomStartTime = true;
	public bool randomClip = true;
	public bool randomVolume = true;
	public bool randomPitch = true;
	public float minPitch = 0.85f;
	public float maxPitch = 1.15f;
	public float volumeMin;
	public float volumeMax;
	public bool playWithRandomBreaks;
	public float breakTimeMin;
	public float breakTimeMax = 4f;
	private int clipNumber;
	public AudioClip[] clips;

	public bool smartTurnOn;
	private bool deactivating;
	/// <summary>
	/// Distances are the object's x minus the player's x, so a negative value means the player is
	/// already past the object. With the default of -30, playback stops once the player is more
	/// than 30 units to the right.
	/// </summary>
	public float distanceToDeactivate = -30f;
	public float distanceToActivate = 30f;
	private float distanceToPlayer;

	// Use this for initialization
	void Start () {
	
		audioSource = GetComponent<AudioSource> ();

		if (randomVolume) {

			audioSource.volume = Random.Range (volumeMin, volumeMax);
		}

		if (randomClip) {

			audioSource.clip = clips [Random.Range (0, clips.Length)];
		}

		if (randomStartTime) {

			// This reads audioSource.clip, so it must run after the clip is chosen. With
			// randomClip off, a clip has to be assigned on the AudioSource.
			audioSource.time = Random.Range (0f, audioSource.clip.length);
		}

		if (randomPitch) {


			audioSource.pitch = Random.Range (minPitch, maxPitch);
		}

		// In smart mode Start plays nothing; Update starts playback instead.
		if (!smartTurnOn) {

			if (playWithRandomBreaks) {

				StartCoroutine (PlayWithRandomBreaks ());
			} else {

				audioSource.Play ();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (smartTurnOn) {

			// Example: object at x=50 and player at x=25 gives 25, which is below 30, so playback
			// starts.
			distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;

			if (!deactivating) {

				if (distanceToPlayer < distanceToActivate) {

					if (playWithRandomBreaks) {

						StartCoroutine (PlayWithRandomBreaks ());
					} else {

						audioSource.Play ();
					}

					// From here on, only the stop check runs, so playback is started only once.
					deactivating = true;
				}
			}else if (distanceToPlayer < distanceToDeactivate) {

				audioSource.Stop ();
				StopAllCoroutines ();
				// Clearing smartTurnOn stops Update from checking again, so the sound never
				// restarts.
				smartTurnOn = false;
			}
		} //smart activation
	}

	IEnumerator PlayWithRandomBreaks(){

		// Starts from the clip Start chose (the first one if it is not in clips).
		clipNumber = Mathf.Max (0, System.Array.IndexOf (clips, audioSource.clip));

		audioSource.clip = clips [clipNumber]; 

		while (true) {

			audioSource.clip = clips [clipNumber];

			// Wraps around the clips: with 3 clips, index 2 goes back to 0.
			if (clipNumber >= clips.Length - 1) {

				clipNumber = 0;
			} else {
				
				clipNumber++;
			}

			audioSource.Play ();

			// The wait uses the length of the clip just started, plus a random break.
			yield return new WaitForSeconds (Random.Range(audioSource.clip.length + breakTimeMin, audioSource.clip.length + breakTimeMax));
		}

	}
}
