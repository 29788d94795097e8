/*
 * When the player enters this trigger, the monster's base speed becomes enemySpeed.
 */
using UnityEngine;

public class EnemySpeedChange : MonoBehaviour {

	public float enemySpeed;

	void OnTriggerEnter2D (Collider2D collision) {
		if (collision.tag == "Player") {
			Enemy.Instance.SpeedChange (enemySpeed);
		}

	}
	
}
