/*
 * Bite zone on the fish. The first entry of a living player calls EatPlayer only once, and
 * inCollider tracks whether the player is still inside, which EatingFish.KillPlayer reads.
 */
using UnityEngine;

public class EatingFishAttackTrigger : MonoBehaviour
{
    public EatingFish fish;
    public bool inCollider;
    /// <summary>
    /// Nothing in this class sets it back to true, so each instance bites only once.
    /// </summary>
    bool attack = true;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && attack && !PlayerAbilities.Instance.dead)
        {
            fish.EatPlayer();
            inCollider = true;
            attack = false;
        }
    }
    /// <summary>
    /// Stay sets inCollider again on every physics step while the player overlaps.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {

            inCollider = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            inCollider = false;
        }
    }
}
