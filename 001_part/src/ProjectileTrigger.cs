/*
 * Passes trigger contacts on to its Projectile: ground makes it stick there, and the player or a
 * fake player makes it stick to that target.
 */
using UnityEngine;

public class ProjectileTrigger : MonoBehaviour
{
    public Projectile projectile;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ground")
        {
            projectile.StickToGround();
        }

        if (other.tag == "Fake_Player_1" || other.tag == "Fake_Player_2" || other.tag == "Fake_Player_3" || other.CompareTag("Player"))
        {
            // A hit counts only once the projectile is more than 1 unit to the right of its
            // thrower, so targets level with or behind that point are not hit.
            if (projectile.distanceFromThrowingPlayer > 1f)
            {
                projectile.StickToPlayer(other.transform);
            }
        }
    }    
    
}
