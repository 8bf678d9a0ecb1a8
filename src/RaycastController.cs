using UnityEngine;

/// <summary>
/// Base of Controller2D. Its rays start at the corners of the BoxCollider2D shrunk by skinWidth on each
/// side, and are spread evenly along each edge: horizontalRayCount up the sides, verticalRayCount
/// along the top and bottom.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class RaycastController : MonoBehaviour
{
    // Rays start this far inside the collider, so a ray from a body resting on a surface still hits it.
    protected const float skinWidth = .015f;

    public LayerMask collisionMask;

    public int horizontalRayCount = 4;
    public int verticalRayCount = 4;

    [HideInInspector]
    public float horizontalRaySpacing;
    [HideInInspector]
    public float verticalRaySpacing;

    private BoxCollider2D m_Collider;
    public RaycastOrigins raycastOrigins;

    public virtual void Start()
    {
        m_Collider = gameObject.GetComponent<BoxCollider2D>();
        // The collider's size doesn't change, so the spacing is worked out once.
        Bounds bounds = InnerBounds();
        horizontalRaySpacing = bounds.size.y / (horizontalRayCount - 1);
        verticalRaySpacing = bounds.size.x / (verticalRayCount - 1);
    }

    /// <summary>
    /// The corners move with the body, so they are taken again before every move.
    /// </summary>
    public void UpdateRaycastOrigins()
    {
        Bounds bounds = InnerBounds();
        raycastOrigins.bottomLeft = new Vector2(bounds.min.x, bounds.min.y);
        raycastOrigins.bottomRight = new Vector2(bounds.max.x, bounds.min.y);
        raycastOrigins.topLeft = new Vector2(bounds.min.x, bounds.max.y);
        raycastOrigins.topRight = new Vector2(bounds.max.x, bounds.max.y);
    }

    private Bounds InnerBounds()
    {
        Bounds bounds = m_Collider.bounds;
        bounds.Expand(skinWidth * -2);
        return bounds;
    }

    public struct RaycastOrigins
    {
        public Vector2 topLeft, topRight;
        public Vector2 bottomLeft, bottomRight;
    }
}
