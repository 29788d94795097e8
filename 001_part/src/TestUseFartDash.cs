/*
 * Fires the booster power dash each time the player enters this trigger.
 */
using UnityEngine;

public class TestUseFartDash : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Player"))
		{
			BoostersController.Instance.UsePowerDash();
		}
	}
}
