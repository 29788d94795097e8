using UnityEngine;

/// <summary>
/// Zone that changes player speed and moves the enemy speed to keep their gap.
/// </summary>
public class SpeedUp : MonoBehaviour {

	public bool zoom = true;
	public float howFast;
	public bool speedDown;
	public float additionalEnemySlow;

	void OnTriggerEnter2D(Collider2D other){
		
		if(other.gameObject.tag == "Player"){
			
			BoxCollider2D thisBCollider = GetComponent<BoxCollider2D>();
			// The collider is disabled so the zone fires once.
			thisBCollider.enabled = false;

			PlayerAbilities playerZ = other.gameObject.GetComponent<PlayerAbilities>();


			if (!speedDown) {
				
				// Read before SpeedUp changes the player's speed, so the old speed is used.
				float currentSpeedDifTEMP = howFast - playerZ.playerSpeedX + Enemy.Instance.defaultEnemySpeed - additionalEnemySlow;
				Debug.Log (currentSpeedDifTEMP);
				playerZ.SpeedUp(howFast);
				Enemy.Instance.SpeedChange (currentSpeedDifTEMP);
			}else{
				
				playerZ.SlowDown (playerZ.playerSpeedDefault);
				// 999 is passed on to SpeedChange.
				Enemy.Instance.SpeedChange (999f);
				
			}

		}

	}
}
