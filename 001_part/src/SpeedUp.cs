/*
 * When the player enters, disables its own box collider so it fires once. Then it either speeds up
 * the player and sets a matching enemy speed, or returns the player to default speed and sets the
 * enemy speed to 999.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour {

	public bool zoom = true;
	public float howFast;
	public bool speedDown;
	public float additionalEnemySlow;

	void OnTriggerEnter2D(Collider2D other){
		
		if(other.gameObject.tag == "Player"){
			
			BoxCollider2D thisBCollider = GetComponent<BoxCollider2D>();
			thisBCollider.enabled = false;

			PlayerAbilities player = other.gameObject.GetComponent<PlayerAbilities>();


			if (!speedDown) {
				
				// This reads playerSpeedX before SpeedUp changes it. Example: howFast 12,
				// playerSpeedX 10, defaultEnemySpeed 8 and additionalEnemySlow 1 give 9.
				float newEnemySpeed = howFast - player.playerSpeedX + Enemy.Instance.defaultEnemySpeed - additionalEnemySlow;
				Debug.Log (newEnemySpeed);
				player.SpeedUp(howFast);
				Enemy.Instance.SpeedChange (newEnemySpeed);
			}else{
				
				player.SlowDown (player.playerSpeedDefault);
				Enemy.Instance.SpeedChange (999f);
				
			}

		}

	}
}
