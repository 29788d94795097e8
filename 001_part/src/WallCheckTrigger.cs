using UnityEngine;

/// <summary>
/// The runner's child trigger: wall is true while it overlaps ground.
/// </summary>
public class WallCheckTrigger : MonoBehaviour
{
    [HideInInspector]
    public bool wall;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Ground"))
        {
            wall = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Ground"))
        {
            wall = false;
        }
    }
}
