/*
 * Each frame sets this object's y to the player's y and keeps its own x.
 */
using UnityEngine;

public class SlimeWavePlayerFollow : MonoBehaviour {

	void Update () {
		
		transform.position = new Vector2 (transform.position.x, PlayerAbilities.Instance.transform.position.y);
		
	}

}
