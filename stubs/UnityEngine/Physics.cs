// Stand-in for the Unity engine: rigidbodies, colliders as boxes, raycasts, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true, isKinematic = false;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        Vector3 com, force, torque, angularVelocity;
        bool comSet;
        public Vector3 centerOfMass { get { return com; } set { com = value; comSet = true; } }

        public void AddForce(Vector3 f) { force += f; }
        public void AddRelativeForce(Vector3 f) { force += transform.rotation * f; }
        public void AddRelativeTorque(Vector3 t) { torque += transform.rotation * t; }

        /// <summary>
        /// Motion here is plain step-by-step integration: force is divided by mass, gravity is
        /// added, inertia comes from the box around the body's non-trigger colliders, and spin
        /// decays by a fixed factor. Unity's engine has drag settings, a collision solver and
        /// sleeping, which this stub lacks.
        /// </summary>
        internal void Integrate(float dt, List<Collider> own)
        {
            if (isKinematic) { force = torque = Vector3.zero; return; }
            Transform tr = transform;
            Quaternion rot = tr.rotation;
            Vector3 size = Vector3.one, centre = Vector3.zero;
            Quaternion inv = Quaternion.Inverse(rot);
            bool any = false;
            Vector3 lo = Vector3.zero, hi = Vector3.zero;
            foreach (Collider c in own)
            {
                if (c.isTrigger) continue;
                Physics.Box b = c.LocalBox(tr.position, inv);
                if (!any) { lo = b.min; hi = b.max; any = true; }
                else { lo = Physics.Min(lo, b.min); hi = Physics.Max(hi, b.max); }
            }
            if (any) { size = hi - lo; centre = (lo + hi) * 0.5f; }
            if (!comSet) com = centre;

            Vector3 v = velocity + force * (dt / mass);
            if (useGravity) v += Physics.gravity * dt;
            Vector3 s2 = Vector3.Scale(size, size);
            Vector3 inertia = new Vector3(s2.y + s2.z, s2.x + s2.z, s2.x + s2.y) * (mass / 12f);
            Vector3 lt = inv * torque;
            Vector3 w = angularVelocity + rot * new Vector3(lt.x / Math.Max(inertia.x, 1e-6f), lt.y / Math.Max(inertia.y, 1e-6f), lt.z / Math.Max(inertia.z, 1e-6f)) * dt;
            w *= 1f / (1f + 0.05f * dt);
            int c0 = (int)constraints;
            if ((c0 & 2) != 0) v.x = 0;
            if ((c0 & 4) != 0) v.y = 0;
            if ((c0 & 8) != 0) v.z = 0;
            if ((c0 & 16) != 0) w.x = 0;
            if ((c0 & 32) != 0) w.y = 0;
            if ((c0 & 64) != 0) w.z = 0;
            velocity = v; angularVelocity = w;
            force = torque = Vector3.zero;

            Vector3 worldCom = tr.position + rot * com + v * dt;
            float ang = w.magnitude * dt * Mathf.Rad2Deg;
            if (ang > 0) rot = Quaternion.AngleAxis(ang, w) * rot;
            tr.rotation = rot;
            tr.position = worldCom - rot * com;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Every collider other than BoxCollider, MeshCollider included, is treated as a unit box
        /// scaled by its transform, while Unity uses the collider's real shape.
        /// </summary>
        internal virtual Vector3 BoxSize { get { return Vector3.one; } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        internal Physics.Box WorldBox()
        {
            Transform t = transform;
            return Physics.Box.Of(t.position, t.rotation, Vector3.Scale(BoxSize, t.lossyScale) * 0.5f);
        }

        internal Physics.Box LocalBox(Vector3 origin, Quaternion inv)
        {
            Transform t = transform;
            return Physics.Box.Of(inv * (t.position - origin), inv * t.rotation, Vector3.Scale(BoxSize, t.lossyScale) * 0.5f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 BoxSize { get { return size; } }
    }

    public class MeshCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return rigidbody ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform
        {
            get
            {
                if (collider == null) return null;
                Rigidbody rb = collider.attachedRigidbody;
                return rb ? rb.transform : collider.transform;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Skin = 0.01f;

        internal struct Box
        {
            public Vector3 min, max;
            public Vector3 Center { get { return (min + max) * 0.5f; } }
            public static Box Of(Vector3 c, Quaternion r, Vector3 e)
            {
                Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
                Vector3 h = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Box { min = c - h, max = c + h };
            }
        }
        internal static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
        internal static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        static Vector3 Axis(int i, float s) { return new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0); }

        class PairEq : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) p, (Collider, Collider) q)
            {
                return (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2)) || (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
            }
            public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2); }
        }
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>(new PairEq());

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.ActiveObjects)
                foreach (Collider c in go.GetComponents<Collider>())
                    if (c.enabled) list.Add(c);
            return list;
        }

        static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Reset() { contacts.Clear(); }

        internal static void Step(float dt)
        {
            List<Collider> cols = Colliders();
            var bodies = new List<Rigidbody>();
            var own = new Dictionary<Rigidbody, List<Collider>>((IEqualityComparer<Rigidbody>)ReferenceEqualityComparer.Instance);
            var rbOf = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                Rigidbody rb = rbOf[i] = cols[i].attachedRigidbody;
                if (rb == null) continue;
                if (!own.TryGetValue(rb, out var l)) own[rb] = l = new List<Collider>();
                l.Add(cols[i]);
            }
            foreach (GameObject go in Engine.ActiveObjects)
                foreach (Rigidbody rb in go.GetComponents<Rigidbody>()) bodies.Add(rb);
            foreach (Rigidbody rb in bodies)
                rb.Integrate(dt, own.TryGetValue(rb, out var l) ? l : new List<Collider>());

            var now = new List<(Collider, Collider, bool, Collision, Collision)>();
            var seen = new Dictionary<(Collider, Collider), bool>(new PairEq());
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody ra = rbOf[i], rb = rbOf[j];
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) continue;
                    Collider a = cols[i], b = cols[j];
                    bool trig = a.isTrigger || b.isTrigger;
                    if (!trig && !(ra && !ra.isKinematic) && !(rb && !rb.isKinematic)) continue;
                    Box ba = a.WorldBox(), bb = b.WorldBox();
                    int axis = -1; float pen = float.MaxValue;
                    bool hit = true;
                    for (int k = 0; k < 3 && hit; k++)
                    {
                        float p = Math.Min(Get(ba.max, k) - Get(bb.min, k), Get(bb.max, k) - Get(ba.min, k));
                        if (p < -Skin) hit = false;
                        else if (p < pen) { pen = p; axis = k; }
                    }
                    if (!hit || !Overlap(a, b)) continue;
                    var key = (a, b);
                    seen[key] = trig;
                    if (trig)
                    {
                        if (!contacts.ContainsKey(key)) now.Add((a, b, true, null, null));
                        continue;
                    }
                    // The contact normal is always one world axis, the one where the world-aligned
                    // boxes overlap least, while Unity derives normals from the actual shapes.
                    float side = Get(ba.Center, axis) >= Get(bb.Center, axis) ? 1 : -1;
                    Vector3 n = Axis(axis, side);
                    Vector3 va = ra ? ra.velocity : Vector3.zero, vb = rb ? rb.velocity : Vector3.zero;
                    if (!contacts.ContainsKey(key))
                    {
                        Vector3 pt = (Max(ba.min, bb.min) + Min(ba.max, bb.max)) * 0.5f;
                        now.Add((a, b, false,
                            new Collision { collider = b, rigidbody = rb, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = pt, normal = n } } },
                            new Collision { collider = a, rigidbody = ra, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = pt, normal = -n } } }));
                    }
                    // Resolution here only pushes the bodies apart and cancels the speed at which
                    // they approach, with no bounce or friction like Unity's physic materials
                    // would give.
                    if (pen > 0) Separate(ra, rb, n, pen);
                }

            // Only trigger pairs get an exit message. OnCollisionStay, OnCollisionExit and
            // OnTriggerStay, which Unity sends, are never sent here.
            var gone = new List<(Collider, Collider)>();
            foreach (var kv in contacts)
                if (kv.Value && !seen.ContainsKey(kv.Key)) gone.Add(kv.Key);
            contacts = seen;
            foreach (var e in now)
            {
                if (e.Item3) { Send(e.Item1, "OnTriggerEnter", e.Item2); Send(e.Item2, "OnTriggerEnter", e.Item1); }
                else { Send(e.Item1, "OnCollisionEnter", e.Item4); Send(e.Item2, "OnCollisionEnter", e.Item5); }
            }
            foreach (var p in gone)
                if (Live(p.Item1) && Live(p.Item2)) { Send(p.Item1, "OnTriggerExit", p.Item2); Send(p.Item2, "OnTriggerExit", p.Item1); }
        }

        // The rotated boxes themselves meet: no separating axis among their own axes and those axes' cross products.
        static bool Overlap(Collider a, Collider b)
        {
            Transform ta = a.transform, tb = b.transform;
            Vector3 ea = Vector3.Scale(a.BoxSize, ta.lossyScale) * 0.5f, eb = Vector3.Scale(b.BoxSize, tb.lossyScale) * 0.5f;
            Vector3[] ua = { ta.rotation * Vector3.right, ta.rotation * Vector3.up, ta.rotation * Vector3.forward };
            Vector3[] ub = { tb.rotation * Vector3.right, tb.rotation * Vector3.up, tb.rotation * Vector3.forward };
            var axes = new List<Vector3>(ua);
            axes.AddRange(ub);
            foreach (Vector3 x in ua) foreach (Vector3 y in ub) axes.Add(Vector3.Cross(x, y));
            Vector3 d = tb.position - ta.position;
            foreach (Vector3 n in axes)
            {
                if (n.sqrMagnitude < 1e-8f) continue;
                Vector3 u = n.normalized;
                if (Math.Abs(Vector3.Dot(d, u)) > Reach(ua, ea, u) + Reach(ub, eb, u) + Skin) return false;
            }
            return true;
        }
        static float Reach(Vector3[] u, Vector3 e, Vector3 n)
        {
            return Math.Abs(Vector3.Dot(u[0], n) * e.x) + Math.Abs(Vector3.Dot(u[1], n) * e.y) + Math.Abs(Vector3.Dot(u[2], n) * e.z);
        }

        static void Separate(Rigidbody ra, Rigidbody rb, Vector3 n, float pen)
        {
            float wa = ra && !ra.isKinematic ? 1f / ra.mass : 0, wb = rb && !rb.isKinematic ? 1f / rb.mass : 0;
            float sum = wa + wb;
            if (sum <= 0) return;
            Vector3 va = ra ? ra.velocity : Vector3.zero, vb = rb ? rb.velocity : Vector3.zero;
            float vn = Vector3.Dot(va - vb, n);
            if (wa > 0)
            {
                ra.transform.position += n * (pen * wa / sum);
                if (vn < 0) ra.velocity -= n * (vn * wa / sum);
            }
            if (wb > 0)
            {
                rb.transform.position -= n * (pen * wb / sum);
                if (vn < 0) rb.velocity += n * (vn * wb / sum);
            }
        }

        static void Send(Collider c, string msg, object arg)
        {
            if (!Live(c)) return;
            GameObject go = c.gameObject;
            go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = c.attachedRigidbody;
            if (rb && rb.gameObject != go && rb.gameObject.activeInHierarchy)
                rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            Vector3 o = ray.origin, d = ray.direction;
            if (d.sqrMagnitude == 0) return false;
            foreach (Collider c in Colliders())
            {
                if (c.gameObject.layer == 2) continue;
                // The ray is tested against each collider's world-aligned bounding box, so a
                // rotated collider is hit at its bounds rather than its true faces as in Unity.
                Box b = c.WorldBox();
                float tn = float.NegativeInfinity, tf = float.PositiveInfinity;
                int axis = 0;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float ok = Get(o, k), dk = Get(d, k), lo = Get(b.min, k), hi = Get(b.max, k);
                    if (Math.Abs(dk) < 1e-9f) { if (ok < lo || ok > hi) miss = true; continue; }
                    float t1 = (lo - ok) / dk, t2 = (hi - ok) / dk;
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > tn) { tn = t1; axis = k; }
                    if (t2 < tf) tf = t2;
                    if (tn > tf) miss = true;
                }
                if (miss || tn < 0 || tn > best) continue;
                best = tn; found = true;
                hitInfo = new RaycastHit { point = o + d * tn, normal = Axis(axis, Get(d, axis) > 0 ? -1 : 1), distance = tn, collider = c };
            }
            return found;
        }
    }
}
