// Stand-in for the Unity engine: the host interface, the frame loop, life cycle, messages, scenes and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    /// <summary>
    /// Each step is exactly Dt seconds of game time, scaled by timeScale. Unity measures the real
    /// frame time instead.
    /// </summary>
    const double Dt = 0.02, Eps = 1e-6;
    internal static readonly List<GameObject> scene = new();
    static readonly List<Coroutine> routines = new();
    static readonly List<Inv> invokes = new();
    static readonly List<(Object obj, double due)> destroys = new();
    static readonly Dictionary<string, Action> builders = new();
    static readonly List<string> order = new();
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
    internal static readonly List<string> gui = new();
    internal static bool building, constructing;
    internal static int frame, levelIndex = -1;
    internal static double time, levelStart;
    internal static string levelName = "", pendingLevel, pressedGui;
    internal static float? slider;
    class Inv { internal MonoBehaviour owner; internal string name; internal double due; internal float rate; internal int frame; internal bool done; }

    public static List<GameObject> Objects => new(scene);
    public static List<string> GuiDrawn { get; } = new();
    public static List<string> Log { get; } = new();
    public static bool QuitRequested { get; internal set; }
    public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
    internal static IEnumerable<GameObject> ActiveObjects => scene.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
    public static void Print(string line) { Console.Out.WriteLine(line); Log.Add(line); }

    public static void Reset()
    {
        foreach (var g in scene) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
        scene.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); builders.Clear(); order.Clear();
        frame = 0; time = levelStart = 0; levelIndex = -1; levelName = ""; pendingLevel = pressedGui = null; slider = null; building = false;
        Time.timeScale = 1f; QuitRequested = false; GUI.skin = null; GUI.depth = 0;
        Input.Reset(); Physics.Reset(); Random.Reset(); gui.Clear(); GuiDrawn.Clear(); Log.Clear(); Resources.cache.Clear();
    }

    public static void RegisterScene(string name, Action build) { if (!builders.ContainsKey(name)) order.Add(name); builders[name] = build; }
    public static void LoadScene(string name)
    {
        if (!builders.TryGetValue(name, out var build)) { NoLevel("'" + name + "' (-1)"); return; }
        foreach (var g in scene.ToArray()) if (g.transform.par == null) DoDestroy(g);
        routines.Clear(); invokes.Clear(); destroys.Clear(); Physics.Reset();
        pendingLevel = null; levelName = name; levelIndex = order.IndexOf(name); levelStart = time;
        building = true;
        try { build(); } finally { building = false; }
        foreach (var g in scene.ToArray()) Wake(g);
    }
    internal static void LoadLevel(string name) { if (builders.ContainsKey(name)) pendingLevel = name; else NoLevel("'" + name + "' (-1)"); }
    internal static void LoadLevel(int i) { if (i >= 0 && i < order.Count) pendingLevel = order[i]; else NoLevel(i.ToString()); }
    static void NoLevel(string l) => Debug.LogError("Level " + l + " couldn't be loaded because it has not been added to the build settings.");

    public static GameObject MakePrefab(GameObject root)
    {
        root.transform.SetParent(null, true);
        foreach (var g in Subtree(root)) { g.inScene = false; scene.Remove(g); }
        return root;
    }
    public static GameObject FindAny(string name) => scene.FirstOrDefault(g => g.name == name);

    public static void SetKey(KeyCode k, bool held) { if (held) Input.host.Add(k); else Input.host.Remove(k); }
    public static void PressKey(KeyCode k) => Input.once.Add(k);
    public static void SetAxis(string name, float v) => Input.axes[name] = v;
    public static void SetAcceleration(Vector3 a) => Input.acceleration = a;
    public static void SetMouse(Vector3 screenPos, bool buttonHeld) { Input.mousePosition = screenPos; Input.hostMouse = buttonHeld; }
    public static void SetTouches(params Touch[] touches) => Input.pending = touches ?? new Touch[0];
    public static void PressGuiButton(string text) => pressedGui = text;
    public static void MoveSlider(float value) => slider = value;

    public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
    public static void Step()
    {
        frame++;
        Input.BeginFrame();
        RunStarts();
        // FixedUpdate and physics run exactly once per step here. Unity runs them zero or more
        // times a frame to keep pace with its fixed timestep.
        if (Time.timeScale > 0f) { Each("FixedUpdate"); Physics.Step((float)Dt); }
        RunStarts();
        Each("Update");
        foreach (var i in invokes.ToArray())
        {
            if (i.done || i.owner.destroyed) { i.done = true; continue; }
            if (!i.owner.go.activeInHierarchy || frame <= i.frame || time + Eps < i.due) continue;
            if (i.rate > 0f) i.due += i.rate; else i.done = true;
            Call(i.owner, i.name);
        }
        invokes.RemoveAll(i => i.done);
        foreach (var r in routines.ToArray())
        {
            if (r.done) continue;
            if (r.owner.destroyed || !r.owner.go.activeInHierarchy) r.done = true;
            else if (frame > r.frame && time + Eps >= r.until) Advance(r);
        }
        routines.RemoveAll(r => r.done);
        Each("LateUpdate");
        gui.Clear();
        // OnGUI runs once per step here. Unity calls it several times a frame, once for each GUI
        // event such as layout, repaint and input.
        Each("OnGUI");
        GuiDrawn.Clear(); GuiDrawn.AddRange(gui); pressedGui = null; slider = null;
        foreach (var d in destroys.ToArray())
            if (time + Eps >= d.due) { destroys.Remove(d); Kill(d.obj); }
        time += Dt * Time.timeScale;
        if (pendingLevel != null) LoadScene(pendingLevel);
    }
    static void RunStarts()
    {
        foreach (var g in scene.ToArray())
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour m && !m.started && m.live && !m.destroyed) { m.started = true; Call(m, "Start"); }
    }
    static void Each(string method)
    {
        foreach (var g in scene.ToArray())
            foreach (var c in g.comps.ToArray())
            {
                if (c.destroyed || !g.activeInHierarchy) continue;
                if (c is MonoBehaviour m) { if (m.started && m.live) Call(m, method); }
                else if (method == "Update" && c is NavMeshAgent a && a.enabled) a.Tick((float)(Dt * Time.timeScale));
            }
    }

    internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator e)
    {
        if (e == null) return null;
        if (!m.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!"); return null; }
        var r = new Coroutine { owner = m };
        r.stack.Push(e);
        routines.Add(r);
        Advance(r);
        return r;
    }
    static void Advance(Coroutine r)
    {
        while (!r.done)
        {
            var e = r.stack.Peek();
            bool more;
            try { more = e.MoveNext(); }
            catch (Exception x) { Report(x, r.owner); r.done = true; return; }
            if (!more) { r.stack.Pop(); r.done = r.stack.Count == 0; continue; }
            if (e.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
            // Any yielded value other than WaitForSeconds or an IEnumerator resumes the next
            // frame. So yielding a Coroutine object does not wait for that coroutine to finish, as
            // it does in Unity.
            r.frame = frame; r.until = e.Current is WaitForSeconds w ? time + w.s : 0;
            return;
        }
    }
    static void Stop(MonoBehaviour m) { foreach (var r in routines) if (r.owner == (object)m) r.done = true; }
    internal static void AddInvoke(MonoBehaviour m, string name, float t, float rate)
    {
        if (Method(m.GetType(), name, 0) == null) Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + name + " couldn't be called.");
        else invokes.Add(new Inv { owner = m, name = name, due = time + t, rate = rate, frame = t > 0f ? -1 : frame });
    }

    internal static MethodInfo Method(Type t, string name, int args)
    {
        if (methods.TryGetValue((t, name, args), out var mi)) return mi;
        for (var b = t; mi == null && b != typeof(MonoBehaviour); b = b.BaseType)
            mi = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
        return methods[(t, name, args)] = mi;
    }
    // A life-cycle call takes no argument; a message prefers the one-argument method when it carries a value.
    internal static bool Call(MonoBehaviour m, string name, object arg = null, bool message = false)
    {
        var t = m.GetType();
        var mi = message ? (arg != null ? Method(t, name, 1) : null) ?? Method(t, name, 0) ?? Method(t, name, 1) : Method(t, name, 0);
        if (mi == null) return false;
        object[] a = null;
        if (mi.GetParameters().Length == 1)
        {
            var pt = mi.GetParameters()[0].ParameterType;
            try { a = new[] { arg == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null) : pt.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, pt) }; }
            catch (Exception) { Debug.LogError("Failed to call function " + name + " of class " + t.Name); return true; }
        }
        try { if (mi.Invoke(m, a) is IEnumerator e) StartRoutine(m, e); }
        catch (TargetInvocationException x) { Report(x.InnerException ?? x, m); }
        return true;
    }
    static void Report(Exception x, MonoBehaviour m) =>
        Print("Error: " + x.GetType().Name + ": " + x.Message + " (" + m.GetType().Name + " on '" + m.name + "') " + (x.StackTrace ?? "").Split('\n')[0].Trim());
    internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
    {
        bool got = false;
        foreach (var g in targets.ToArray())
            if (g.activeInHierarchy && !g.destroyed)
                foreach (var c in g.comps.ToArray())
                    if (c is MonoBehaviour m && !m.destroyed && Call(m, name, value, true)) got = true;
        if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
    }

    internal static Component NewComponent(GameObject g, Type t)
    {
        constructing = true;
        Component c;
        try { c = (Component)Activator.CreateInstance(t, true); } finally { constructing = false; }
        c.go = g;
        g.comps.Add(c);
        return c;
    }
    internal static bool CanWake(GameObject g) => !building && g.inScene && !g.destroyed && g.activeInHierarchy;
    static void Wake(GameObject g) { foreach (var c in g.comps.ToArray()) if (CanWake(g) && !c.destroyed) WakeComponent(c); }
    internal static void WakeComponent(Component c)
    {
        if (!c.awoken) { c.awoken = true; c.OnAwake(); }
        if (c is MonoBehaviour m && m.en && !m.live && !m.destroyed && CanWake(m.go)) { m.live = true; Call(m, "OnEnable"); }
    }
    internal static void EnabledChanged(MonoBehaviour m)
    {
        if (m.en) { if (m.awoken && CanWake(m.go)) WakeComponent(m); }
        else if (m.live) { m.live = false; Call(m, "OnDisable"); }
    }
    // Runs a change of activity or parent, then wakes what became active and puts to sleep what became inactive.
    internal static void Toggle(GameObject root, Action change)
    {
        var objs = Subtree(root);
        var was = objs.Select(o => o.activeInHierarchy).ToArray();
        change();
        for (int i = 0; i < objs.Count; i++)
        {
            bool now = objs[i].activeInHierarchy;
            if (now && !was[i]) Wake(objs[i]);
            else if (!now && was[i])
                foreach (var c in objs[i].comps.ToArray())
                    if (c is MonoBehaviour m && m.live) { m.live = false; Stop(m); Call(m, "OnDisable"); }
        }
    }
    internal static List<GameObject> Subtree(GameObject g)
    {
        var l = new List<GameObject> { g };
        for (int i = 0; i < l.Count; i++) foreach (var k in l[i].transform.kids) l.Add(k.gameObject);
        return l;
    }

    internal static void Destroy(Object o, float t)
    {
        if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
        else if (o is not null && !o.destroyed) destroys.Add((o, time + t));
    }
    static void Kill(Object o)
    {
        if (o.destroyed) return;
        if (o is GameObject g) DoDestroy(g);
        else if (o is Component c) { Drop(c); c.go.comps.Remove(c); }
        else o.destroyed = true;
    }
    static void DoDestroy(GameObject g)
    {
        if (g.destroyed) return;
        foreach (var k in g.transform.kids.ToArray()) DoDestroy(k.gameObject);
        foreach (var c in g.comps.ToArray()) Drop(c);
        g.destroyed = true;
        scene.Remove(g);
        g.transform.par?.kids.Remove(g.transform);
    }
    static void Drop(Component c)
    {
        if (c is MonoBehaviour m)
        {
            if (m.live) { m.live = false; Call(m, "OnDisable"); }
            if (m.awoken && m.go.inScene) Call(m, "OnDestroy");
            Stop(m);
            foreach (var i in invokes) if (i.owner == (object)m) i.done = true;
        }
        c.destroyed = true;
    }

    // Instantiate: a deep copy of the object tree; fields pointing inside the tree point at the copy.
    internal static T Clone<T>(T orig, Vector3? pos, Quaternion? rot) where T : Object
    {
        if (orig is null) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = orig as GameObject ?? (orig as Component)?.go;
        if (src == null) return (T)orig.Copy();
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var root = CopyTree(src, null, map);
        foreach (var kv in map.ToArray())
            if (kv.Key is Component c && c is not Transform) CopyFields(c, (Component)kv.Value, map);
        root.name = src.name + "(Clone)";
        root.transform.localPosition = pos ?? src.transform.position;
        root.transform.localRotation = rot ?? src.transform.rotation;
        foreach (var g in Subtree(root)) Wake(g);
        return (T)map[orig];
    }
    static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, act = s.act };
        Transform t = g.transform, st = s.transform;
        map[s] = g; map[st] = t;
        t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
        if (parent != null) { t.par = parent; parent.kids.Add(t); }
        foreach (var c in s.comps) if (c is not Transform) map[c] = NewComponent(g, c.GetType());
        foreach (var k in st.kids) CopyTree(k.gameObject, t, map);
        return g;
    }
    // Scripts copy their public and [SerializeField] fields; built-in components copy all but [NonSerialized] ones.
    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
        if (from is Behaviour b) ((Behaviour)to).en = b.en;
        for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType) &&
                    (t.Assembly == typeof(Engine).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    f.SetValue(to, Remap(f.GetValue(from), map));
    }
    static object Remap(object v, Dictionary<Object, Object> map)
    {
        switch (v)
        {
            case Object o: return map.TryGetValue(o, out var m) ? m : o;
            case Array a:
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            case IList l when v.GetType().IsGenericType:
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) nl.Add(Remap(x, map));
                return nl;
            case ICollection when v.GetType().GetConstructor(Type.EmptyTypes) != null: return Activator.CreateInstance(v.GetType());
            default: return v;
        }
    }
}

public static class Time
{
    /// <summary>
    /// This is a fixed 0.02 seconds scaled by timeScale, not the measured length of the last frame
    /// as in Unity.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
    public static float time => (float)Engine.time;
    public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
    public static float timeScale { get; set; } = 1f;
}
