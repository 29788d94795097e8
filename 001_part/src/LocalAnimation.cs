/*
 * Starts an object's Animation only once the player comes within 70 units of it on x, with a
 * random start time and speed so copies don't play in step, and later destroys the object once it
 * falls more than 45 units behind the player. Objects with an EdgeCollider2D animate at once and
 * are never distance-checked.
 */
using UnityEngine;
using System.Collections;

public class LocalAnimation : MonoBehaviour {

	private Vector3 localPos;
	private Vector3 localRot;
	private bool wasPlaying;
	private Animation anim;

	private int whichAnimation;
	private float distanceToPlayer;
	private float distanceToDeactivate = -45;
	private bool runLateUpdate;

	void Start () {
		anim = GetComponent<Animation>();
		if(!GetComponent<EdgeCollider2D>()){
			// Positive means the object lies ahead of the player on x.
			distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;
			if (distanceToPlayer > 70) {
				StartCoroutine(ActivationMode());
				if(distanceToPlayer < -20){
					Destroy(gameObject);
					return;
				}
			}
			else{
				TurnOnAnimation();
				StartCoroutine(DeactivationMode());
			}
		}
		else{
			TurnOnAnimation();
		}
	}
	
	/// <summary>
	/// Applies the offsets stored by TurnOnAnimation each frame while the clip plays, and on the
	/// one frame after it stops.
	/// </summary>
	void LateUpdate () {
		if(runLateUpdate){
			if(!anim.isPlaying && !wasPlaying)
				return;
			
			transform.localPosition += localPos;
			if (transform.localEulerAngles.y < 0) {
				transform.localEulerAngles += localRot;
			} 
			else{
				transform.localEulerAngles += localRot;
			}
			wasPlaying = anim.isPlaying;
		}
	}

	void TurnOnAnimation(){
		anim[anim.clip.name].time = Random.Range(0, anim[anim.clip.name].length);
		anim[anim.clip.name].speed = Random.Range(0.6f, 0.8f);
		anim.Play();
		localPos = transform.position;
		localRot = transform.rotation.eulerAngles;
		wasPlaying = false;
		runLateUpdate = true;
	}

	/// <summary>
	/// Checks once a second; after starting the animation it waits once more before the loop ends.
	/// </summary>
	IEnumerator ActivationMode(){
		bool runFunction = true;
		while(runFunction){
			float distanceToPlayer = transform.position.x - PlayerAbilities.Instance.transform.position.x;

			if (distanceToPlayer > 70) {
				if(distanceToPlayer < distanceToDeactivate){
					Destroy(gameObject);
					yield break;
				}
			}
			else{				
				TurnOnAnimation ();
				runFunction = false;
				StartCoroutine(DeactivationMode());
			}
			yield return new WaitForSeconds (1);
		}
	}

	/// <summary>
	/// Checks every 2 seconds and ends only when the object is destroyed.
	/// </summary>
	IEnumerator DeactivationMode(){
		bool runFunction = true;
		while(runFunction){
			yield return new WaitForSeconds (2);
			float distanceToPlayer = transform.position.x - PlayerAbilities.Instance.gameObject.transform.position.x;
			if(distanceToPlayer < distanceToDeactivate){
				Destroy(gameObject);
				this.enabled = false;
			}
		}
	}

}
