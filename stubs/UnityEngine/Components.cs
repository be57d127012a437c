// Stand-in for the Unity engine: assets and built-in components that hold their state (audio, animation,
// renderers, particles, text), and a NavMeshAgent that walks straight to its destination.
using System;

namespace UnityEngine;

public class Texture : Object { public int width, height; }
public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }

public class Sprite : Object
{
    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public Rect textureRect => rect;
    /// <summary>
    /// pivot and pixelsPerUnit are ignored, so this sprite carries none of the pivot or bounds that
    /// Unity's sprites have.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
        new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
}

public class Material : Object
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public Material() { name = "Default-Material"; }
    public Material(Material source) { name = source.name + " (Instance)"; color = source.color; }
}

// material gives this renderer its own copy of the shared material on first use, as Unity does.
public class Renderer : Component
{
    public bool enabled = true;
    Material shared;
    [NonSerialized] bool own;
    public Material sharedMaterial { get => shared; set => shared = value; }
    public Material material
    {
        get { if (!own) { shared = shared == null ? new Material() : new Material(shared); own = true; } return shared; }
        set { shared = value; own = true; }
    }
}
public class MeshRenderer : Renderer { }
public class SpriteRenderer : Renderer { public Sprite sprite; }

public class AudioClip : Object { public float length { get; internal set; } }
public enum AudioRolloffMode { Logarithmic, Linear, Custom }
// Plays nothing; isPlaying holds for the clip's length (for ever when looping or the length is unknown).
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1f, pitch = 1f, maxDistance = 500f;
    public bool loop, playOnAwake = true;
    public AudioRolloffMode rolloffMode;
    [NonSerialized] double end = -1, shot = -1;
    static double Until(AudioClip c, bool loop) => c == null ? -1 : loop || c.length <= 0f ? double.MaxValue : Engine.time + c.length;
    public bool isPlaying => Engine.time < end || Engine.time < shot;
    public void Play() => end = Until(clip, loop);
    public void Stop() => end = shot = -1;
    public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) shot = Math.Max(shot, Until(clip, false)); }
    internal override void OnAwake() { if (playOnAwake && en) Play(); }
}

public class AnimationClip : Object { }
public class Animation : Behaviour
{
    public AnimationClip clip;
    public bool playAutomatically = true;
    [NonSerialized] string playing;
    /// <summary>
    /// Any name is taken and then reported as playing. Unity's Play returns false when the
    /// component has no clip by that name.
    /// </summary>
    public bool Play(string animation) { playing = animation; return true; }
    public bool IsPlaying(string name) => playing == name;
    internal override void OnAwake() { if (playAutomatically && clip != null) Play(clip.name); }
}

public class ParticleSystem : Component
{
    public float playbackSpeed = 1f;
    public bool playOnAwake = true;
    [NonSerialized] bool on;
    public bool isPlaying => on;
    public void Play(bool withChildren = true) { foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) p.on = true; }
    internal override void OnAwake() { if (playOnAwake) on = true; }
}
public class ParticleEmitter : Component { public bool emit = true; }
public class TextMesh : Component { public string text = ""; }
public class GUITexture : Behaviour { public Rect pixelInset; }

public class NavMeshAgent : Behaviour
{
    public float speed = 3.5f, stoppingDistance;
    [NonSerialized] bool has;
    [NonSerialized] Vector3 dest;
    /// <summary>
    /// This always answers true, and the agent walks a straight line through anything in its way.
    /// Unity plans a path over the baked NavMesh.
    /// </summary>
    public bool SetDestination(Vector3 target) { dest = target; has = true; return true; }
    public float remainingDistance => has ? (dest - transform.position).magnitude : 0f;
    internal void Tick(float dt)
    {
        if (!has) return;
        var d = dest - transform.position;
        float left = d.magnitude, step = speed * dt;
        if (left <= stoppingDistance) return;
        if (left - stoppingDistance <= step) { transform.position = dest - d * (stoppingDistance / left); return; }
        transform.position = transform.position + d * (step / left);
        if (d.x != 0f || d.z != 0f) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0f, d.z));
    }
}
