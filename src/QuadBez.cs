/*
 * Evaluates a quadratic Bezier curve from st, en and one control point, gives its derivative, and
 * draws an editor gizmo with the control arms, a 20-segment curve and the tangent at t.
 */
using UnityEngine;


public static class QuadBez {

    public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
        float rt = 1 - t;
        return rt*rt*st + 2*rt*t*ctrl + t*t*en;
    }

    /// <summary>
    /// Derivative of Interp, which is 2*(ctrl-st) at t=0 and 2*(en-ctrl) at t=1.
    /// </summary>
    public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
        return (2*st - 4*ctrl + 2*en) * t + 2 * ctrl - 2 * st;
    }

	public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl, float t) {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(st, ctrl);
        Gizmos.DrawLine(ctrl, en);

        Gizmos.color = Color.white;
		Vector3 prev = st;
        for(int i = 1; i <= 20; ++i) {
			float progressRatio = (float)i/20;
			Vector3 pt = QuadBez.Interp(st, en, ctrl, progressRatio);
            Gizmos.DrawLine(pt, prev);
            prev = pt;
        }

        Gizmos.color = Color.blue;
		Vector3 p = QuadBez.Interp(st, en, ctrl, t);
		Gizmos.DrawLine(p, p + QuadBez.Velocity(st, en, ctrl, t));
	}
}
