/*
 * Animates and voices a red monster. Start loops a random idle clip on the first AudioSource, and
 * the first player contact removes its box collider and fires a Run or Jump trigger by type. The
 * footstep and run sounds use a random pitch between 0.8 and 1.2.
 */
using UnityEngine;

public class RedMonster : MonoBehaviour {

	Animator anim;

	public enum Type{
		running,
		jumping
	}
	public Type type;

	public AudioClip[] runClips;
	public AudioClip footstepClip;
	public AudioClip[] idleClips;

	AudioSource[] audioSources;
	AudioSource audioSource1;
	AudioSource audioSource2;

	void Start () {
		anim = GetComponent<Animator> ();

		audioSources = GetComponents<AudioSource> ();
		// Needs at least two AudioSources: the first for idle and run clips, the second for
		// footsteps.
		audioSource1 = audioSources[0];
		audioSource2 = audioSources[1];
		audioSource2.clip = footstepClip;
		MakeIdleSound ();
	}

	void OnTriggerEnter2D(Collider2D collision){
		if (collision.CompareTag ("Player")) {
			// Removing the collider makes the trigger fire only once.
			Destroy (GetComponent<BoxCollider2D> ());

			switch (type) {
			case Type.running:
				SetTrigger ("Run");
				break;
			case Type.jumping:
				SetTrigger ("Jump");
				break;
			}
		}
    }

	public void SetTrigger(string triggerName){
		anim.SetTrigger (triggerName);
	}

	public void MakeFootstepSound(){
		audioSource2.pitch = Random.Range(0.8f, 1.2f);
		audioSource2.Play ();
	}

	public void MakeIdleSound(){
		audioSource1.loop = true;
		int index = Random.Range (0, idleClips.Length);
		audioSource1.pitch = Random.Range(0.8f, 1.2f);
		audioSource1.clip = idleClips [index];
		audioSource1.Play ();
	}

	public void MakeRunSound(){
		audioSource1.loop = false;
		int index = Random.Range (0, runClips.Length);
		audioSource1.pitch = Random.Range(0.8f, 1.2f);
		audioSource1.clip = runClips [index];
		audioSource1.Play ();
	}
}
