/*
 * Moves along a Catmull-Rom path (CRSpline). MoveOnPath advances t from 0 to 1 at speed units a
 * second over the path's length, eases it, and returns the point there, reached from the current
 * position at the smoothing rate. Paths with fewer than four points leave the position as it is.
 */
using UnityEngine;

public static class Spline {

	public static Vector3 MoveOnPath(Vector3[] pts, Vector3 currentPosition, ref float t, float speed, float smoothing, EasingType ease, bool easeIn, bool easeOut)
	{
		if (pts == null || pts.Length < 4)
			return currentPosition;
		float length = 0f;
		for (int i = 1; i < pts.Length - 2; i++)
			length += (pts[i + 1] - pts[i]).magnitude;
		t = length > 0f ? Mathf.Clamp01(t + speed * Time.deltaTime / length) : 1f;
		Vector3 target = CRSpline.Interp(pts, Ease(t, ease, easeIn, easeOut));
		return currentPosition + (target - currentPosition) * Mathf.Clamp01(smoothing * Time.deltaTime);
	}

	static float Ease(float t, EasingType ease, bool easeIn, bool easeOut)
	{
		if (easeIn && easeOut)
			return t < 0.5f ? EaseIn(t * 2f, ease) / 2f : 1f - EaseIn(2f - t * 2f, ease) / 2f;
		if (easeIn)
			return EaseIn(t, ease);
		if (easeOut)
			return 1f - EaseIn(1f - t, ease);
		return ease == EasingType.Step ? EaseIn(t, ease) : t;
	}

	static float EaseIn(float t, EasingType ease)
	{
		switch (ease) {
		case EasingType.Step: return t < 0.5f ? 0f : 1f;
		case EasingType.Sine: return 1f - Mathf.Cos(t * Mathf.PI / 2);
		case EasingType.Quadratic: return t * t;
		case EasingType.Cubic: return t * t * t;
		case EasingType.Quartic: return t * t * t * t;
		case EasingType.Quintic: return t * t * t * t * t;
		default: return t;
		}
	}
}
