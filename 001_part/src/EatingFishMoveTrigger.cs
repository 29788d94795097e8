/*
 * Proximity trigger: the first player contact disables its own BoxCollider2D and calls
 * StartAttacking on the EatingFish found under its parent.
 */
using UnityEngine;

public class EatingFishMoveTrigger : MonoBehaviour
{
    EatingFish fish;
    private void OnEnable()
    {
        // Searches the whole parent hierarchy, this object included, and takes the first
        // EatingFish found.
        fish = transform.parent.GetComponentInChildren<EatingFish>();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            fish.StartAttacking();
        }
    }
}
