/*
 * Plays a random sound and ramps up a parent spiker's animation while the player is inside the
 * trigger, then restores the old speed on exit. Start finds the AnimationRandomController and
 * reads the underwater flag from a SpikerUnderwater in a parent, so both must be present. The clip
 * name is copied from the spiker on entry and used by both the ramp and the restore.
 */
using UnityEngine;
using System.Collections;

public class SpikerTrigger : MonoBehaviour {

	private AnimationRandomController spiker;
	private string clip;
	public float waitTimeBeforeTurnOff = 10f;
	public float animationSpeedMultiplier = 2f;
	private float oldAnimationSpeed;
	private AudioSource audioSource;
	public float minPitch = 0.85f;
	public float maxPitch = 1.15f;
	public float volumeMin;
	public float volumeMax;
	public AudioClip[] clips;
	public AudioClip[] clipsUnderwater;
	public bool underwater;

	// Use this for initialization
	void Start () {

		spiker = GetComponentInParent<AnimationRandomController> ();
		audioSource = this.GetComponent<AudioSource> ();
		//underwater
		underwater = GetComponentInParent<SpikerUnderwater> ().underwater;

	}

	void OnTriggerEnter2D(Collider2D collision){

		if (collision.tag == "Player") {

			PlaySound ();
			clip = spiker.clip;
			// The target speed is the spiker's own speed times the multiplier; with the default
			// multiplier of 2, speed 1 ramps to 2.
			StartCoroutine (SpeedUpAnimation (spiker.animationSpeed * animationSpeedMultiplier));
		}
	}

	void OnTriggerExit2D(Collider2D collision){

		if (collision.tag == "Player") {
			
			SlowDownAnimation ();
		}
	}

	IEnumerator SpeedUpAnimation(float newAnimationSpeed){

		// Saved so that SlowDownAnimation can return to the speed the animation had before the
		// ramp.
		oldAnimationSpeed = spiker.anim [clip].speed;

		while(spiker.anim[clip].speed < newAnimationSpeed){
			
			// Rises by 0.05 each frame: going from 1 to 2 takes 20 frames and can overshoot by up
			// to 0.05.
			spiker.anim [clip].speed += 0.05f;
			yield return null;
		}
	}

	void SlowDownAnimation(){

		// Stops the ramp first so it cannot raise the speed again after the restore.
		StopAllCoroutines ();
		spiker.anim [clip].speed = oldAnimationSpeed;
	}

	void PlaySound(){
		

		audioSource.volume = Random.Range (volumeMin, volumeMax);

		if (underwater) {

			// Underwater hits use their own clips, a lower pitch range of 0.8 to 1 and half the
			// volume range.
			audioSource.clip = clipsUnderwater [Random.Range (0, clipsUnderwater.Length)];
			audioSource.pitch = Random.Range (0.8f, 1f);
			audioSource.volume = Random.Range (volumeMin / 2, volumeMax / 2);

		} else {
			
			audioSource.clip = clips [Random.Range (0, clips.Length)];
			audioSource.pitch = Random.Range (minPitch, maxPitch);
			audioSource.volume = Random.Range (volumeMin, volumeMax);
		}

		// Starts at a random point in the chosen clip.
		audioSource.time = Random.Range (0f, audioSource.clip.length);
		audioSource.Play ();
	}
}
