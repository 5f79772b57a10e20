/*
 * Draws a cubic Bézier curve in the editor from four control points. It places spheres along the
 * curve and draws lines from point 0 to 1 and from point 2 to 3 to show the handles.
 */
using UnityEngine;

public class WELVETIX_Routes : MonoBehaviour
{
    public Transform[] controlPoints;
    Vector2 gizmosPosition;
    public float sphereSize = 5f;
    private void OnDrawGizmos()
    {
        for (float t = 0; t <= 1; t += .05f)
        {
            // Bernstein form of the curve: at t = 0.5 the four weights are 0.125, 0.375, 0.375 and
            // 0.125.
            gizmosPosition = (Mathf.Pow(1 - t, 3) * controlPoints[0].position) +
                             (3 * Mathf.Pow(1 - t, 2) * t * controlPoints[1].position) +
                             (3 * (1 - t) * Mathf.Pow(t, 2) * controlPoints[2].position) +
                             (Mathf.Pow(t, 3) * controlPoints[3].position);
            Gizmos.DrawSphere((Vector3)gizmosPosition, sphereSize);
        }
        Gizmos.DrawLine(new Vector2(controlPoints[0].position.x, controlPoints[0].position.y), new Vector2(controlPoints[1].position.x, controlPoints[1].position.y));
        Gizmos.DrawLine(new Vector2(controlPoints[2].position.x, controlPoints[2].position.y), new Vector2(controlPoints[3].position.x, controlPoints[3].position.y));
    }
}
