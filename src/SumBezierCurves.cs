/*
 * Builds LeanTween Bézier paths from the world positions of this object's grandchildren. The
 * points are read child by child and, within each child, in sibling order. Every call re-reads the
 * transforms, so offsets from an earlier call do not carry over, and each result replaces
 * bezierPath.
 */
using System.Collections.Generic;
using UnityEngine;

public class SumBezierCurves : MonoBehaviour
{
    internal List<Vector3> positions = new List<Vector3>();
    LTBezierPath bezierPath;

    public LTBezierPath GetBezierCurvePath()
    {
        CalculatePositionsList();
        bezierPath = new LTBezierPath(positions.ToArray());

        return bezierPath;
    }

    public LTBezierPath GetBezierCurvePathWithStartOffset(Vector3 offset)
    {
        CalculatePositionsList();
        // The offset variants need at least one point; with no grandchildren, indexing positions
        // throws.
        positions[0] = positions[0] + offset;

        bezierPath = new LTBezierPath(positions.ToArray());

        return bezierPath;
    }
    public LTBezierPath GetBezierCurvePathWithEndOffset(Vector3 offset)
    {
        CalculatePositionsList();
        positions[positions.Count - 1] = positions[positions.Count - 1] + offset;

        bezierPath = new LTBezierPath(positions.ToArray());

        return bezierPath;
    }
    public LTBezierPath GetBezierCurvePathWithStartAndEndOffset(Vector3 startOffset, Vector3 endOffset)
    {
        CalculatePositionsList();
        positions[0] = positions[0] + startOffset;
        positions[positions.Count - 1] = positions[positions.Count - 1] + endOffset;

        bezierPath = new LTBezierPath(positions.ToArray());

        return bezierPath;
    }

    void CalculatePositionsList()
    {
        positions.Clear();

        for (int i = 0; i < transform.childCount; i++)
        {
             for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                // LTBezierPath reads these points in groups of four for each curve segment.
                positions.Add(transform.GetChild(i).GetChild(j).position);
            }
        }
    }
}
