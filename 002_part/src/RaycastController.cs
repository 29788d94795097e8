/*
 * Computes four ray start points at the corners of the collider's bounds. Each point is moved
 * inward by skinWidth on both axes.
 */
using UnityEngine;

/// <summary>
/// Keeps ray origins at the corners of this object's collider, pulled in by skinWidth.
/// </summary>
public class RaycastController : MonoBehaviour
{
    public LayerMask collisionMask;

    protected const float skinWidth = .015f;

    Collider2D collider2d;
    public RaycastOrigins raycastOrigins;

    /// <summary>
    /// Subclasses that override Start must call this one, or collider2d stays unset.
    /// </summary>
    public virtual void Start()
    {
        collider2d = GetComponent<Collider2D>();
        UpdateRaycastOrigins();
    }

    /// <summary>
    /// With bounds from (0, 0) to (1, 2), bottomLeft becomes (0.015, 0.015) and topRight becomes
    /// (0.985, 1.985). Call it again after the collider moves.
    /// </summary>
    public void UpdateRaycastOrigins()
    {
        Bounds bounds = collider2d.bounds;

        raycastOrigins.bottomLeft = new Vector2(bounds.min.x + skinWidth, bounds.min.y + skinWidth);
        raycastOrigins.bottomRight = new Vector2(bounds.max.x - skinWidth, bounds.min.y + skinWidth);
        raycastOrigins.topLeft = new Vector2(bounds.min.x + skinWidth, bounds.max.y - skinWidth);
        raycastOrigins.topRight = new Vector2(bounds.max.x - skinWidth, bounds.max.y - skinWidth);
    }

    public struct RaycastOrigins
    {
        public Vector2 topLeft, topRight;
        public Vector2 bottomLeft, bottomRight;
    }
}
