// Stand-in for the Unity engine: Transform (parent chain, local and world position, rotation and scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World, Self }

public class Transform : Component, IEnumerable
{
    internal Transform par;
    internal readonly List<Transform> kids = new List<Transform>();
    Vector3 lp, ls = new Vector3(1f, 1f, 1f);
    Quaternion lr = Quaternion.identity;

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value.x, value.y, value.z); }
    public Vector3 position { get => par == null ? lp : par.TransformPoint(lp); set => lp = par == null ? value : par.InverseTransformPoint(value); }
    public Quaternion rotation { get => par == null ? lr : par.rotation * lr; set => lr = par == null ? value : Inv(par.rotation) * value; }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
    /// <summary>
    /// lossyScale here multiplies the local scales component by component up the parent chain and
    /// ignores rotations, and TransformPoint and InverseTransformPoint build on it. Unity derives
    /// world scale from the full matrix, so the two give different results under a rotated,
    /// non-uniformly scaled parent.
    /// </summary>
    public Vector3 lossyScale => par == null ? ls : Mul(par.lossyScale, ls);
    public Vector3 forward { get => rotation * new Vector3(0f, 0f, 1f); set => rotation = Quaternion.LookRotation(value); }
    public Vector3 up => rotation * new Vector3(0f, 1f, 0f);
    public Vector3 right => rotation * new Vector3(1f, 0f, 0f);

    public Transform parent { get => par; set => SetParent(value, true); }
    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        if (p == this || p == par) return;
        Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
        Engine.Toggle(gameObject, () =>
        {
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
            if (!worldPositionStays) return;
            position = wp; rotation = wr;
            ls = p == null ? ws : Div(ws, p.lossyScale);
        });
    }
    public int childCount => kids.Count;
    public Transform GetChild(int index) => kids[index];
    public Transform Find(string name)
    {
        Transform t = this;
        foreach (var part in name.Split('/'))
        {
            t = t.kids.Find(k => k.name == part);
            if (t == null) return null;
        }
        return t;
    }
    public Transform FindChild(string name) => Find(name);
    /// <summary>
    /// This enumerates a copy of the child list, so reparenting children inside a foreach still
    /// visits every one. Unity walks the live list, where that loop skips children.
    /// </summary>
    public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

    public Vector3 TransformDirection(Vector3 d) => rotation * d;
    public Vector3 InverseTransformDirection(Vector3 d) => Inv(rotation) * d;
    public Vector3 TransformPoint(Vector3 p) => position + rotation * Mul(lossyScale, p);
    public Vector3 InverseTransformPoint(Vector3 p) => Div(Inv(rotation) * (p - position), lossyScale);

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Rotate(eulers.x, eulers.y, eulers.z, relativeTo);
    public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
    {
        var q = Quaternion.Euler(x, y, z);
        if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
    }
    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var q = AxisAngle(axis, angle);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
    public void Translate(Vector3 t, Space relativeTo = Space.Self) => position = position + (relativeTo == Space.Self ? TransformDirection(t) : t);
    public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 worldPosition)
    {
        var d = worldPosition - position;
        if (d.x != 0f || d.y != 0f || d.z != 0f) rotation = Quaternion.LookRotation(d);
    }

    static Quaternion Inv(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    static Quaternion AxisAngle(Vector3 a, float deg)
    {
        double m = Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z), h = deg * Math.PI / 360.0;
        if (m < 1e-9) return Quaternion.identity;
        float s = (float)(Math.Sin(h) / m);
        return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
    }
    static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
}
