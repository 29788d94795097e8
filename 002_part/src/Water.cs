/*
 * Turns the water's first BoxCollider2D off and, 0.2 seconds later, turns the land object's first
 * BoxCollider2D on. Start must run before TurnOffWater, because it fills both collider arrays.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    BoxCollider2D[] colliderWater;
    BoxCollider2D[] colliderLand;
    public GameObject land;
    public bool activeOnStart;

    void Start()
    {
        colliderWater = gameObject.GetComponents<BoxCollider2D>();
        colliderLand = land.GetComponents<BoxCollider2D>();

        colliderWater[0].enabled = activeOnStart;
    }

    bool running = false;
    public bool zoom = true;
    public void TurnOffWater()
    {
        // While the coroutine is waiting, running is true, so repeat calls do nothing.
        if (running == false)
        {
            StartCoroutine("WaitAndTurnOffWater");
        }
    }

    System.Collections.IEnumerator WaitAndTurnOffWater()
    {
        running = true;

        colliderWater[0].enabled = false;
        yield return new WaitForSeconds(0.2f);
        colliderLand[0].enabled = true;

        running = false;
        yield return null;
    }
}
