// Stand-in for the iTween plug-in: a tween component added to the target that changes its scale, colour
// or position over "time" after "delay", eased by "easetype", looped by "looptype", stopped by "name".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInOutBack, easeOutElastic }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Scale, Color, PunchPosition, PunchScale }

	static readonly List<iTween> tweens = new List<iTween>();

	Kind kind;
	string tweenName;
	float time = 1f, delay, elapsed;
	/// <summary>
	/// A tween with no easetype runs linearly here, while iTween's default ease is easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	LoopType loop = LoopType.none;
	bool started, stopped, backwards;
	Hashtable args;
	Vector3 from, to;
	Color fromColor, toColor;
	Renderer tint;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd last argument is dropped silently here, while iTween's Hash logs an error for an
		// odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchPosition); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale); }

	public static void StopByName(string name)
	{
		tweens.RemoveAll(t => !t);
		foreach (iTween t in tweens.ToArray())
			if (t.tweenName == name) t.Stop();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.tweenName = args["name"] as string;
		if (args.ContainsKey("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) t.delay = Convert.ToSingle(args["delay"]);
		object e = args["easetype"], l = args["looptype"];
		// A string easetype, which iTween also accepts, is not parsed here, so this cast throws;
		// only looptype is read from a string.
		if (e != null) t.ease = (EaseType)e;
		if (l != null) t.loop = l is string ? (LoopType)Enum.Parse(typeof(LoopType), (string)l) : (LoopType)l;
		tweens.RemoveAll(x => !x);
		tweens.Add(t);
	}

	void Stop()
	{
		stopped = true;
		Destroy(this);
	}

	float Arg(string key, float current)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}

	// Starts after the delay: takes the start values and ends older tweens of the same kind on this object.
	void Begin()
	{
		started = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.started && !other.stopped && other.kind == kind) other.Stop();
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Scale:
				from = tr.localScale;
				to = new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
				break;
			case Kind.Color:
				// Only this object's own renderer is tinted, and only from the "color" key.
				// iTween's ColorTo also tints children by default and reads r, g, b and a keys.
				tint = GetComponent<Renderer>();
				if (tint != null) fromColor = tint.material.color;
				toColor = args.ContainsKey("color") ? (Color)args["color"] : fromColor;
				break;
			default:
				from = kind == Kind.PunchScale ? tr.localScale : tr.localPosition;
				to = new Vector3(Arg("x", 0), Arg("y", 0), Arg("z", 0));
				break;
		}
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (!started)
		{
			if (elapsed < delay) return;
			elapsed -= delay;
			Begin();
		}
		float p = time > 0 ? MathF.Min(elapsed / time, 1f) : 1f;
		Apply(backwards ? 1f - p : p);
		if (p < 1f) return;
		if (loop == LoopType.none) { Stop(); return; }
		elapsed = 0;
		if (loop == LoopType.pingPong) backwards = !backwards;
	}

	void Apply(float p)
	{
		if (kind == Kind.Color)
		{
			if (tint == null) return;
			float c = Eased(p);
			tint.material.color = new Color(fromColor.r + (toColor.r - fromColor.r) * c, fromColor.g + (toColor.g - fromColor.g) * c,
				fromColor.b + (toColor.b - fromColor.b) * c, fromColor.a + (toColor.a - fromColor.a) * c);
		}
		else if (kind == Kind.Scale)
			transform.localScale = from + (to - from) * Eased(p);
		else
		{
			// A punch goes out by the amount and swings back to the start, dying away by the end.
			Vector3 v = p >= 1f ? from : from + to * (MathF.Pow(2f, -10f * p) * MathF.Sin(p * MathF.PI * 6f) * 1.8f);
			if (kind == Kind.PunchScale) transform.localScale = v; else transform.localPosition = v;
		}
	}

	float Eased(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutQuad:
				return t * (2f - t);
			case EaseType.easeInOutBack:
				const float s = 1.70158f * 1.525f;
				float u = t * 2f;
				if (u < 1f) return 0.5f * u * u * ((s + 1f) * u - s);
				u -= 2f;
				return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * (2f * MathF.PI / 3f)) + 1f;
			default:
				return t;
		}
	}
}
