// Stand-in for LeanTween's LTBezierPath: cubic bezier segments walked at constant speed along their length.
using System;
using UnityEngine;

public class LTBezierPath
{
    const int Samples = 32;
    public Vector3[] pts;
    public float length;
    Vector3[][] segments;   // per segment: start, start control, end control, end
    float[][] arc;          // per segment: arc length at each sample of t
    float[] segmentStart;   // path length before each segment

    /// <summary>Points come in groups of four: start, end control, start control, end (LeanTween's order).</summary>
    public LTBezierPath(Vector3[] pts) { setPoints(pts); }

    public void setPoints(Vector3[] pts)
    {
        if (pts.Length < 4) throw new ArgumentException("LTBezierPath needs at least four points (start, end control, start control, end).");
        this.pts = pts;
        int n = pts.Length / 4;
        segments = new Vector3[n][]; arc = new float[n][]; segmentStart = new float[n];
        length = 0;
        for (int i = 0; i < n; i++)
        {
            segments[i] = new[] { pts[4 * i], pts[4 * i + 2], pts[4 * i + 1], pts[4 * i + 3] };
            arc[i] = new float[Samples + 1];
            Vector3 prev = Bezier(segments[i], 0);
            for (int k = 1; k <= Samples; k++)
            {
                Vector3 p = Bezier(segments[i], k / (float)Samples);
                arc[i][k] = arc[i][k - 1] + Vector3.Distance(prev, p);
                prev = p;
            }
            segmentStart[i] = length;
            length += arc[i][Samples];
        }
    }

    static Vector3 Bezier(Vector3[] s, float t)
    {
        float u = 1 - t;
        return s[0] * (u * u * u) + s[1] * (3 * u * u * t) + s[2] * (3 * u * t * t) + s[3] * (t * t * t);
    }

    /// <summary>The point at this fraction (0..1) of the path's length.</summary>
    public Vector3 point(float ratio)
    {
        int n = segments.Length;
        if (length <= 0) return segments[0][0];
        float dist = Mathf.Clamp01(ratio) * length;
        int i = n - 1;
        while (i > 0 && segmentStart[i] > dist) i--;
        float local = dist - segmentStart[i];
        var a = arc[i];
        int k = 1;
        while (k < Samples && a[k] < local) k++;
        float span = a[k] - a[k - 1];
        float t = (k - 1 + (span > 0 ? (local - a[k - 1]) / span : 0)) / Samples;
        return Bezier(segments[i], Mathf.Clamp01(t));
    }

    public void place(Transform transform, float ratio) { transform.position = point(ratio); }
}
