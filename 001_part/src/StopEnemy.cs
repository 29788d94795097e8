/*
 * When the player enters this trigger, runs the enemy's StopEnemy coroutine and disables the box
 * collider so it fires once.
 */
using UnityEngine;

public class StopEnemy : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            StartCoroutine(Enemy.Instance.StopEnemy());
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
