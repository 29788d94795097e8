/*
 * When the player enters this trigger, it moves the enemy to 20 units left of the player at the
 * player's height.
 */
using UnityEngine;

public class TestMoveEnemyCloserAndSpeedUp : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Player"))
		{
			Enemy.Instance.transform.position = new Vector2(PlayerAbilities.Instance.transform.position.x - 20, PlayerAbilities.Instance.transform.position.y);
		}
	}

}
