/*
 * Reshapes a four-point PolygonCollider2D into an axis-aligned rectangle built from left, right,
 * top and bottom. It reruns on every inspector edit and draws a green outline when selected.
 */
using UnityEngine;

public class CameraBoundUpdater : MonoBehaviour
{
    public PolygonCollider2D cameraBound;
    public float left;
    public float right;
    public float top;
    public float bottom;

    public void ValidateData()
    {
        
        // Falls back to a collider on the same object when none is assigned.
        if (cameraBound == null)
        {
            cameraBound = GetComponent<PolygonCollider2D>();
            if (cameraBound == null)
            {
                Debug.LogError("No Polygon Collider 2D found");
                return;
            }
        }

        // Define the four points of the quadrilateral
        Vector2[] points = cameraBound.points;
        // Only an existing four-point polygon is edited; otherwise the method logs an error and
        // leaves the shape alone.
        if (points.Length != 4)
        {
            Debug.LogError("Camera Bound must have 4 points");
            return;
        }
        // Points run clockwise from top-left: left -10, right 10, top 5 and bottom -5 give
        // (-10,5), (10,5), (10,-5), (-10,-5).
        points[0] = new Vector2(left, top);
        points[1] = new Vector2(right, top);
        points[2] = new Vector2(right, bottom);
        points[3] = new Vector2(left, bottom);

        // Assign the points to the collider
        cameraBound.points = points;
    }

    public void OnValidate()
    {
        ValidateData();
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(new Vector2(left, top), new Vector2(right, top));
        Gizmos.DrawLine(new Vector2(right, top), new Vector2(right, bottom));
        Gizmos.DrawLine(new Vector2(right, bottom), new Vector2(left, bottom));
        Gizmos.DrawLine(new Vector2(left, bottom), new Vector2(left, top));
    }
}
