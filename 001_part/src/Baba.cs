using UnityEngine;

/// <summary>
/// The shopkeeper: reacts to refused purchases, sales and the character room opening.
/// </summary>
public class Baba : MonoBehaviour {

	public static Baba Instance;

	public AudioClip hitSound;
	public AudioClip nodSound;
	public AudioClip suspiciousSound;

	private Animator anim;
	private AudioSource audioSource;

	void Awake(){
		Instance = this;
		anim = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
	}

	public void Hit(){
		React("Hit", hitSound);
	}

	public void Nod(){
		React("Nod", nodSound);
	}

	public void Suspicious(){
		React("Suspicious", suspiciousSound);
	}

	void React(string trigger, AudioClip sound){
		anim.SetTrigger(trigger);
		audioSource.PlayOneShot(sound);
	}
}
