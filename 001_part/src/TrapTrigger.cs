/*
 * Relays contacts to the trap: ground makes it stick, and a player or fake player is caught only
 * when the trap is over one unit toward negative x from its thrower.
 */
using UnityEngine;

public class TrapTrigger : MonoBehaviour
{
    public Trap trap;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ground")
        {
            trap.StickToGround();
        }
        if (other.tag == "Fake_Player_1" || other.tag == "Fake_Player_2" || other.tag == "Fake_Player_3" || other.CompareTag("Player"))
        {
            if (trap.distanceFromThrowingPlayer < -1.0f)
            {
                trap.CatchPlayer(other.transform);
            }
        }

    }

}
