/*
 * Catmull-Rom spline math over a point array whose first and last points only shape the ends. With
 * n points there are n-3 sections, so at least four points are needed. Interp and Velocity spread
 * t evenly over the sections, InterpConstantSpeed picks the section by straight-line length
 * instead, and GizmoDraw samples Interp.
 */
using UnityEngine;


public static class CRSpline {

    public static Vector3 Interp(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;
        // For example, 6 points give 3 sections, and t=0.5 gives floor(1.5)=1 and u=0.5, so points
        // 1 to 4 are used. The Min keeps t=1 in the last section with u=1 instead of indexing past
        // the end.
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - currPt;

        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];

        return 0.5f * (
			(-a + 3f*b - 3f*c + d) * (u*u*u)
            + (2f*a - 5f*b + 4f*c - d) * (u*u)
            + (-a + c) * u
            + 2f*b
		);
    }

    public static Vector3 InterpConstantSpeed(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;

        float totalLength = 0f;
        // Holds the length of every straight segment between consecutive points, including both
        // end segments; the sum covers only the inner sections that the loop below walks.
        float[] sectionLengths = new float[pts.Length - 1];
        for(int i = 0; i < pts.Length - 1; ++i) {
            float sectionLen = (pts[i + 1] - pts[i]).magnitude;
            sectionLengths[i] = sectionLen;
            if (i > 0 && i < numSections + 1)
                totalLength += sectionLen;
        }

        // currPt names point b of the section being tested, and a is currPt-1.
        int currPt = 1;
        float currLen = 0f;

        double u = 0;

        // Each pass tests whether t falls inside the current segment's fraction of totalLength; if
        // it does not, currLen and currPt advance.
        do {
            double lowerBound = currLen / totalLength;
            double upperBound = (currLen + sectionLengths[currPt]) / totalLength;

            u = (t - lowerBound) / (upperBound - lowerBound);
            if (u < 0 || u > 1)
            {
                currLen += sectionLengths[currPt];
                currPt++;
            }
            else
            {
                break;
            }
        } while (currPt < numSections + 1);

        // Clamped so that the local parameter stays within 0..1 before the polynomial is
        // evaluated.
        u = Mathf.Clamp01((float)u);
        float uLinear = (float)u;
        float uSquared = (float)(u * u);
        float uCubed = (float)(u * u * u);

        Vector3 a = pts[currPt - 1];
        Vector3 b = pts[currPt];
        Vector3 c = pts[currPt + 1];
        Vector3 d = pts[currPt + 2];

        return 0.5f * (
            (-a + 3f * b - 3f * c + d) * uCubed
            + (2f * a - 5f * b + 4f * c - d) * uSquared
            + (-a + c) * uLinear
            + 2f * b
        );
    }

    /// <summary>
    /// Derivative of Interp with respect to the local u, using the same section choice.
    /// </summary>
    public static Vector3 Velocity(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - currPt;

        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];

        return 1.5f * (-a + 3f*b - 3f*c + d) * (u*u) 
                    + (2f*a - 5f*b + 4f*c - d) * u 
                    + 0.5f * c 
					- 0.5f * a;
    }

	/// <summary>
	/// Draws 20 segments through Interp samples at t=0, 0.05, …, 1, then a blue line from Interp(t)
	/// along Velocity(t).
	/// </summary>
	public static void GizmoDraw(Vector3[] pts, float t) {
        Gizmos.color = Color.white;
		Vector3 prev = CRSpline.Interp(pts, 0);
        for(int i = 1; i <= 20; ++i) {
			float progressRatio = (float)i/20;
			Vector3 pt = CRSpline.Interp(pts, progressRatio);
            Gizmos.DrawLine(pt, prev);
            prev = pt;
        }

        Gizmos.color = Color.blue;
		Vector3 p = CRSpline.Interp(pts, t);
		Gizmos.DrawLine(p, p + CRSpline.Velocity(pts, t));
    }
}
