/*
 * When the player enters this trigger, either detaches the camera's player so CameraUpdate stops
 * moving it or, with stopFollow off, restores the player and turns following back on.
 */
using UnityEngine;

public class CameraStopFollow : MonoBehaviour
{
    public bool stopFollow = true;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")//if player enter the finis trigger
        {
            if (stopFollow)
            {
                CameraFollow.Instance.player = null;
            }
            else
            {
                CameraFollow.Instance.player = PlayerAbilities.Instance.gameObject;
                CameraFollow.Instance.follow = true;
            }
            
        }
    }
}
