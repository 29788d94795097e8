/*
 * Destroys its own GameObject whenever DestroyThisFart is called.
 */
using UnityEngine;

public class DestroyFart : MonoBehaviour {

	public void DestroyThisFart(){
		Destroy (gameObject);
	}
}
