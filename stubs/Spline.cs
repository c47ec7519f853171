// Stand-in for the spline asset the traffic scripts use (Spline): a working replacement that runs
// straight between its node transforms, in order. Not the asset's code.
using System.Collections.Generic;
using UnityEngine;

public class Spline : MonoBehaviour
{
    public List<Transform> Nodes;

    /// <summary>The point at param (0..1) along the nodes.</summary>
    public Vector3 GetPositionOnSpline(float param)
    {
        float t = Mathf.Clamp01(param) * (Nodes.Count - 1);
        int i = Segment(t);
        return Vector3.Lerp(Nodes[i].position, Nodes[i + 1].position, t - i);
    }

    /// <summary>A rotation facing along the path at param.</summary>
    public Quaternion GetOrientationOnSpline(float param)
    {
        float t = Mathf.Clamp01(param) * (Nodes.Count - 1);
        int i = Segment(t);
        return Quaternion.LookRotation(Nodes[i + 1].position - Nodes[i].position);
    }

    int Segment(float t) { return System.Math.Min(Nodes.Count - 2, (int)t); }

    /// <summary>The vector from point to the nearest point of the spline, the search refined iterations times.</summary>
    public Vector3 GetShortestConnection(Vector3 point, int iterations)
    {
        int samples = 10 * (Nodes.Count - 1);
        float best = 0, bestDistance = Vector3.Distance(GetPositionOnSpline(0), point), step = 1f / samples;
        void Try(float c)
        {
            c = Mathf.Clamp01(c);
            float d = Vector3.Distance(GetPositionOnSpline(c), point);
            if (d < bestDistance) { best = c; bestDistance = d; }
        }
        for (int i = 1; i <= samples; i++) Try(i * step);
        for (int n = 0; n < iterations; n++)
        {
            step *= 0.5f;
            float around = best;
            Try(around - step);
            Try(around + step);
        }
        return GetPositionOnSpline(best) - point;
    }
}
