// Stand-in for the Unity engine: Input as the host set it (keys, axes, mouse, touches, acceleration).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow
}
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
    public int fingerId { get; }
    public Vector2 position { get; }
    public TouchPhase phase { get; }
}

public static class Input
{
    internal static readonly HashSet<KeyCode> host = new(), once = new();
    static HashSet<KeyCode> cur = new(), prev = new();
    internal static readonly Dictionary<string, float> axes = new();
    internal static bool hostMouse;
    static bool mouse, mousePrev;
    internal static Touch[] pending = new Touch[0];
    static Touch[] frameTouches = new Touch[0];

    internal static void BeginFrame()
    {
        prev = cur;
        cur = new HashSet<KeyCode>(host);
        cur.UnionWith(once);
        once.Clear();
        mousePrev = mouse; mouse = hostMouse;
        frameTouches = pending; pending = new Touch[0];
    }
    internal static void Reset()
    {
        host.Clear(); once.Clear(); cur.Clear(); prev.Clear(); axes.Clear();
        hostMouse = mouse = mousePrev = false; pending = frameTouches = new Touch[0];
        mousePosition = acceleration = new Vector3(0f, 0f, 0f);
    }

    public static bool GetKey(KeyCode key) => cur.Contains(key);
    public static bool GetKeyDown(KeyCode key) => cur.Contains(key) && !prev.Contains(key);
    public static bool GetKeyUp(KeyCode key) => prev.Contains(key) && !cur.Contains(key);
    public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
    static KeyCode Key(string name)
    {
        string n = name.Trim().ToLowerInvariant();
        if (n.Length == 1 && char.IsLetterOrDigit(n[0])) return (KeyCode)n[0];
        // Only these few names and single letters or digits are known here; Unity also accepts
        // names such as "left shift" or "f1", which throw in this stub.
        return n switch
        {
            "space" => KeyCode.Space, "escape" => KeyCode.Escape, "return" => KeyCode.Return, "tab" => KeyCode.Tab, "backspace" => KeyCode.Backspace,
            "up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow, "left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow,
            _ => throw new ArgumentException("Input Key named: " + name + " is unknown")
        };
    }

    /// <summary>
    /// An axis the host never set reads 0 here, whereas Unity throws an ArgumentException for an
    /// axis missing from its Input Manager.
    /// </summary>
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
    public static Vector3 mousePosition { get; internal set; }
    /// <summary>
    /// Only button 0 is tracked, so buttons 1 and 2 always read false here, while Unity reports
    /// them.
    /// </summary>
    public static bool GetMouseButton(int button) => button == 0 && mouse;
    public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !mousePrev;
    public static bool GetMouseButtonUp(int button) => button == 0 && !mouse && mousePrev;
    public static Touch[] touches => (Touch[])frameTouches.Clone();
    public static int touchCount => frameTouches.Length;
    public static Touch GetTouch(int index) => frameTouches[index];
    public static Vector3 acceleration { get; internal set; }
}
