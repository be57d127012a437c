// Stand-in for the Unity engine: Application, Debug, Gizmos, QualitySettings, PlayerPrefs, Resources, Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine;

public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player, BB10Player }
public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

public static class Application
{
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    public static int loadedLevel => Engine.levelIndex;
    public static string loadedLevelName => Engine.levelName;
    public static void LoadLevel(string name) => Engine.LoadLevel(name);
    public static void LoadLevel(int index) => Engine.LoadLevel(index);
    /// <summary>
    /// Unity opens the URL with the system's handler, but this stub only prints it.
    /// </summary>
    public static void OpenURL(string url) => Engine.Print("OpenURL: " + url);
    public static void Quit()
    {
        Engine.Print("Quit");
        Engine.QuitRequested = true;
        foreach (var g in Engine.ActiveObjects) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) Engine.Call(m, "OnApplicationQuit");
        PlayerPrefs.Save();
    }
    // No renderer here: a blank (black) PNG of the screen's size.
    public static void CaptureScreenshot(string filename)
    {
        int w = Math.Max(1, Screen.width), h = Math.Max(1, Screen.height);
        var raw = new MemoryStream();
        using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            for (int y = 0; y < h; y++) z.Write(new byte[w * 3 + 1]);
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        var ihdr = new byte[13];
        Be(ihdr, 0, w); Be(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 2;
        Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", raw.ToArray()); Chunk(png, "IEND", new byte[0]);
        File.WriteAllBytes(filename, png.ToArray());
        Engine.Print("CaptureScreenshot: " + filename);
    }
    static void Be(byte[] b, int at, int v) { for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i)); }
    static void Chunk(Stream s, string type, byte[] data)
    {
        var b = new byte[data.Length + 12];
        Be(b, 0, data.Length);
        for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
        data.CopyTo(b, 8);
        uint crc = 0xFFFFFFFF;
        for (int i = 4; i < data.Length + 8; i++)
        {
            crc ^= b[i];
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        Be(b, data.Length + 8, (int)~crc);
        s.Write(b);
    }
}

public static class Debug
{
    static string S(object m) => m == null ? "Null" : m.ToString();
    public static void Log(object message) => Engine.Print(S(message));
    public static void LogError(object message) => Engine.Print("Error: " + S(message));
    /// <summary>
    /// Both draw calls have empty bodies here, while Unity draws the line in the editor's Scene
    /// view.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
}

public static class Gizmos
{
    public static Color color { get; set; }
    /// <summary>
    /// This has an empty body, while Unity draws the gizmo line in the Scene view when it is called
    /// from OnDrawGizmos.
    /// </summary>
    public static void DrawLine(Vector3 from, Vector3 to) { }
}

public static class QualitySettings
{
    static int level = 3;
    public static int GetQualityLevel() => level;
    public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live in this dictionary and in a tab-separated text file, where Unity uses the
    /// platform's own store, such as the registry on Windows.
    /// </summary>
    static Dictionary<string, object> d;
    static string path;
    public static string FilePath { get => path ?? (path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")); set { path = value; Read(); } }
    static Dictionary<string, object> D { get { if (d == null) Read(); return d; } }
    static void Read()
    {
        d = new Dictionary<string, object>();
        if (!File.Exists(FilePath)) return;
        foreach (var line in File.ReadAllLines(FilePath))
        {
            var p = line.Split('\t');
            if (p.Length != 3) continue;
            string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
            if (p[0] == "i") d[k] = int.Parse(v, CultureInfo.InvariantCulture);
            else if (p[0] == "f") d[k] = float.Parse(v, CultureInfo.InvariantCulture);
            else d[k] = v;
        }
    }
    public static void Save()
    {
        var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
        Directory.CreateDirectory(dir);
        File.WriteAllLines(FilePath, D.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
            Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
    }
    public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => D.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void SetInt(string key, int value) => D[key] = value;
    public static void SetFloat(string key, float value) => D[key] = value;
    public static void SetString(string key, string value) => D[key] = value ?? "";
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
    public static Object Load(string path) => Load(path, typeof(Object));
    public static Object Load(string path, Type systemTypeInstance)
    {
        if (Engine.constructing) throw new InvalidOperationException("Load is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
        var key = path + "|" + systemTypeInstance.Name;
        if (cache.TryGetValue(key, out var o)) return o;
        string b = Path.Combine(Engine.ResourcesPath, path), nm = Path.GetFileName(path);
        bool want(Type t) => systemTypeInstance.IsAssignableFrom(t);
        // Only three asset kinds are found here, each from one file extension, while Unity's Load
        // returns any imported asset type found under a Resources folder.
        if (want(typeof(Texture2D)) && File.Exists(b + ".png")) o = Png(b + ".png");
        else if (want(typeof(AudioClip)) && File.Exists(b + ".wav")) o = new AudioClip { length = WavLength(File.ReadAllBytes(b + ".wav")) };
        else if (want(typeof(GUISkin)) && File.Exists(b + ".guiskin")) o = Skin(b + ".guiskin");
        if (o == null) return null;
        o.name = nm;
        return cache[key] = o;
    }
    static Texture2D Png(string file)
    {
        var h = new byte[24];
        using (var f = File.OpenRead(file)) f.Read(h, 0, 24);
        int Be(int at) => h[at] << 24 | h[at + 1] << 16 | h[at + 2] << 8 | h[at + 3];
        // Only the width and height are read from the PNG header, so the texture holds none of the
        // file's pixels, unlike the texture Unity loads.
        return new Texture2D(Be(16), Be(20)) { name = Path.GetFileNameWithoutExtension(file) };
    }
    static float WavLength(byte[] b)
    {
        int rate = 0;
        for (int i = 12; i + 8 <= b.Length;)
        {
            string id = Encoding.ASCII.GetString(b, i, 4);
            int size = BitConverter.ToInt32(b, i + 4);
            if (id == "fmt " && i + 16 <= b.Length) rate = BitConverter.ToInt32(b, i + 16);
            if (id == "data") return rate > 0 ? (float)size / rate : 0f;
            i += 8 + size + (size & 1);
        }
        return 0f;
    }
    static GUISkin Skin(string file)
    {
        var s = new GUISkin();
        foreach (var line in File.ReadAllLines(file))
        {
            int at = line.IndexOfAny(new[] { ':', '=' });
            if (at < 0) continue;
            string k = line.Substring(0, at).Trim().Replace("button.", ""), v = line.Substring(at + 1).Trim();
            if (v.EndsWith(".png")) v = v.Substring(0, v.Length - 4);
            var t = Load(v, typeof(Texture2D)) as Texture2D;
            if (k == "normal") s.button.normal.background = t;
            else if (k == "hover") s.button.hover.background = t;
            else if (k == "active") s.button.active.background = t;
        }
        return s;
    }
}

// No Java here: each call is printed and answers nothing (an object for an object).
public class AndroidJavaObject
{
    readonly string cls;
    internal AndroidJavaObject(string className) { cls = className; }
    void Say(string what, object[] args) =>
        Engine.Print(GetType().Name + " " + cls + ": " + what + "(" + string.Join(", ", args.Select(a => a?.ToString() ?? "null")) + ") (no Java here)");
    public void Call(string methodName, params object[] args) => Say(methodName, args);
    public T CallStatic<T>(string methodName, params object[] args)
    {
        Say(methodName, args);
        return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(cls + "." + methodName) : default;
    }
}
public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
