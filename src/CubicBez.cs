/*
 * Cubic Bezier helpers with two control points: Interp gives the point at t in 0..1, Velocity
 * gives its derivative, and GizmoDraw draws both control arms, a 20-segment polyline and the
 * tangent at t.
 */
using UnityEngine;


public static class CubicBez {

    public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t) {
        float rt = 1 - t;
        return
			  rt*rt*rt * st
			+ 3*rt*rt*t * ctrl1
			+ 3*rt*t*t * ctrl2
			+ t*t*t * en;
    }

    /// <summary>
    /// This reduces to 3*(ctrl1-st) at t=0 and to 3*(en-ctrl2) at t=1, which are the tangents along
    /// the control arms.
    /// </summary>
    public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t) {
        return
			  (-3*st + 9*ctrl1 - 9*ctrl2 + 3*en) * t*t
			+ (6*st - 12*ctrl1 + 6*ctrl2) * t
			- 3 * st + 3 * ctrl1;
    }

    public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t) {
		Gizmos.color = Color.red;
		Gizmos.DrawLine(st, ctrl1);
		Gizmos.DrawLine(ctrl2, en);

		Gizmos.color = Color.white;
		Vector3 prev = st;
		for(int i = 1; i <= 20; ++i) {
			float progressRatio = (float)i/20;
			Vector3 pt = CubicBez.Interp(st, en, ctrl1, ctrl2, progressRatio);
			Gizmos.DrawLine(pt, prev);
			prev = pt;
		}

		Gizmos.color = Color.blue;
		Vector3 p = CubicBez.Interp(st, en, ctrl1, ctrl2, t);
		Gizmos.DrawLine(p, p + CubicBez.Velocity(st, en, ctrl1, ctrl2, t));
	}
}
