// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, messages, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Object
{
    string nm = "";
    internal bool destroyed;
    public virtual string name { get => nm; set => nm = value; }
    public static implicit operator bool(Object o) => o != null;
    public static bool operator ==(Object a, Object b)
    {
        bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => o is Object x ? this == x : o == null && this == null;
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().FullName + ")";
    internal Object Copy() { var o = (Object)MemberwiseClone(); o.nm = nm + "(Clone)"; return o; }

    public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
    public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new();
    internal bool act = true, inScene;
    string tg = "Untagged";
    public int layer;
    public Transform transform { get; }
    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)Engine.NewComponent(this, typeof(Transform));
        inScene = true; Engine.scene.Add(this);
    }

    public GameObject gameObject => this;
    /// <summary>
    /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in its
    /// tag list.
    /// </summary>
    public string tag { get => tg; set => tg = value; }
    public bool CompareTag(string t) => tg == t;
    public bool activeSelf => act;
    public bool activeInHierarchy => act && (transform.par == null || transform.par.gameObject.activeInHierarchy);
    public void SetActive(bool value) { if (act != value) Engine.Toggle(this, () => act = value); }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (var t in r.types)
                if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
        var c = Engine.NewComponent(this, type);
        if (Engine.CanWake(this)) Engine.WakeComponent(c);
        return c;
    }

    public T GetComponent<T>() where T : Component { foreach (var c in comps) if (c is T t) return t; return null; }
    public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
    public Component GetComponent(string type) { foreach (var c in comps) if (c.GetType().Name == type) return c; return null; }
    public T[] GetComponents<T>() where T : Component => comps.OfType<T>().ToArray();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component =>
        Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

    /// <summary>
    /// Only an exact name match is tried, while Unity also reads a name containing '/' as a path
    /// through the hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    /// <summary>
    /// In this method and the next, a tag that is not defined finds nothing (null or an empty
    /// array), unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tg == tag && g.activeInHierarchy);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tg == tag && g.activeInHierarchy).ToArray();

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
        Engine.Send(new[] { this }, methodName, value, options);
    public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
    public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        var l = new List<GameObject>();
        for (var t = transform; t != null; t = t.par) l.Add(t.gameObject);
        Engine.Send(l, methodName, value, options);
    }
    public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
    public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
        Engine.Send(Engine.Subtree(this), methodName, value, options);
    public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

    public AudioSource audio => GetComponent<AudioSource>();
    public Animation animation => GetComponent<Animation>();
    public Renderer renderer => GetComponent<Renderer>();
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Camera camera => GetComponent<Camera>();
    public Collider collider => GetComponent<Collider>();
    public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken;
    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
    public string tag { get => go.tag; set => go.tag = value; }
    public bool CompareTag(string t) => go.CompareTag(t);
    internal virtual void OnAwake() { }

    public T GetComponent<T>() where T : Component => go.GetComponent<T>();
    public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => go.GetComponentsInChildren<T>(includeInactive);

    public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
    public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, null, options);

    public AudioSource audio => go.audio;
    public Animation animation => go.animation;
    public Renderer renderer => go.renderer;
    public Rigidbody rigidbody => go.rigidbody;
    public Camera camera => go.camera;
    public Collider collider => go.collider;
    public ParticleEmitter particleEmitter => go.particleEmitter;
}

public class Behaviour : Component
{
    internal bool en = true;
    public bool enabled { get => en; set { if (en == value) return; en = value; if (this is MonoBehaviour m) Engine.EnabledChanged(m); } }
}

public class MonoBehaviour : Behaviour
{
    internal bool started, live;
    internal override void OnAwake() => Engine.Call(this, "Awake");

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    public Coroutine StartCoroutine(string methodName)
    {
        var m = Engine.Method(GetType(), methodName, 0);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
        return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, null));
    }

    public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
    public static void print(object message) => Debug.Log(message);
}

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
public class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new();
    internal bool done;
    internal int frame;
    internal double until;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    internal Type[] types;
    /// <summary>
    /// Only the one-type constructor exists here, while Unity also has constructors that take two
    /// or three types.
    /// </summary>
    public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
}
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
