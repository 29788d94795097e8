using UnityEngine;

/// <summary>
/// Hurts the runner that the collider belongs to.
/// </summary>
public class HurtScript : MonoBehaviour
{
    public void Hurt(Collider2D collision)
    {
        collision.GetComponent<PlayerAbilities>().StartCoroutine("Hurt");
    }
}
