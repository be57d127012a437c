// The start: plays the Unity player's part. Builds the scenes, runs frames and turns typed lines into input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Invariant culture makes every float parse and print use a dot.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// PlayerPrefs are kept next to the executable.
PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
// The first argument names the scene (default "Loading"); the second names a platform.
Commands.Start(args.Length > 0 ? args[0] : "Loading", args.Length > 1 ? args[1] : null);
string line;
// Stops on an engine quit request, end of input, or a "quit" command.
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line)) { }

// The typed commands of DESIGN §5; the tests drive the same ones.
public static class Commands
{
    /// <summary>
    /// The last pointed screen position, in pixels, is kept between commands so move and up act
    /// where press left it.
    /// </summary>
    static Vector3 mouse;
    /// <summary>
    /// held records whether the pointer is down, so Wait can keep a phone touch alive.
    /// </summary>
    static bool held;

    // Starts afresh: registers the scenes, sets the platform (a RuntimePlatform name; a desktop player by default),
    // loads the scene and runs its first frame.
    public static void Start(string scene, string platform = null)
    {
        Engine.Reset();
        Scenes.Register();
        // The platform is reset before parsing, so an unknown name leaves the desktop player in
        // place.
        Application.platform = RuntimePlatform.WindowsPlayer;
        if (platform != null && Enum.TryParse(platform, true, out RuntimePlatform p)) Application.platform = p;
        else if (platform != null) Print("unknown platform " + platform);
        // The pointer state is cleared on every start so an earlier session cannot leak into the
        // next.
        mouse = Vector3.zero; held = false;
        Engine.LoadScene(scene);
        Engine.Step();
    }

    // Runs one command; false on quit.
    public static bool Run(string line)
    {
        // Only number-format errors and missing arguments are caught. For example, "axis
        // Horizontal" lacks w[2] and prints "bad command"; any other exception propagates.
        try { return Do(line); }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Print("bad command: " + line.Trim()); return true; }
    }

    static bool Do(string line)
    {
        // Runs of spaces collapse, so "key  Space" still has two words.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            case "quit": return false;
            // wait with no count steps one frame.
            case "wait": Wait(w.Length > 1 ? int.Parse(w[1]) : 1); break;
            // A key press is followed by Engine.Run(3); hold and release only set the key's state.
            case "key": if (Key(rest, out var k)) { Engine.PressKey(k); Engine.Run(3); } break;
            case "hold": if (Key(rest, out k)) Engine.SetKey(k, true); break;
            case "release": if (Key(rest, out k)) Engine.SetKey(k, false); break;
            case "axis": Engine.SetAxis(w[1], F(w[2])); break;
            case "tilt": Engine.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
            case "gui": Engine.PressGuiButton(rest); Engine.Run(2); break;
            case "slider": Engine.MoveSlider(F(w[1])); Engine.Run(2); break;
            case "click":
                // A click is a down for one Step, then an up followed by Engine.Run(2).
                if (!Point(rest, 0)) break;
                Pointer(true, TouchPhase.Began); Engine.Step();
                Pointer(false, TouchPhase.Ended); Engine.Run(2);
                break;
            case "press":
                float dy = 0;
                // With more than two words, a numeric last word becomes dy and is dropped from the
                // name. For example, "press MUI_Joystick 40" points 40 pixels above MUI_Joystick,
                // while "press PlayButton" uses dy 0.
                if (w.Length > 2 && float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) rest = string.Join(" ", w[1..^1]);
                if (Point(rest, dy)) { Pointer(true, TouchPhase.Began); Engine.Step(); }
                break;
            // move only shifts the pointer vertically, from where press left it.
            case "move": mouse.y += F(w[1]); Pointer(true, TouchPhase.Moved); Engine.Step(); break;
            case "up": Pointer(false, TouchPhase.Ended); Engine.Run(2); break;
            case "touch":
                if (w.Length < 3 || !Enum.TryParse(w[^1], true, out TouchPhase ph)) { Print("usage: touch NAME PHASE"); break; }
                // Unlike Pointer, touch sends the touch on any platform and leaves the mouse
                // unchanged.
                if (Point(string.Join(" ", w[1..^1]), 0)) { Engine.SetTouches(new Touch(0, new Vector2(mouse.x, mouse.y), ph)); Engine.Step(); }
                break;
            case "show": Show(rest); break;
            default: Print("unknown command: " + w[0]); break;
        }
        return true;
    }

    static void Print(string s) => Engine.Print(s);
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static bool Key(string name, out KeyCode k)
    {
        // Key names match case-insensitively.
        if (Enum.TryParse(name, true, out k)) return true;
        Print("unknown key " + name);
        return false;
    }

    static bool Mobile => Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;

    // A finger on a phone (touch, and the mouse Unity simulates from it), the mouse elsewhere.
    static void Pointer(bool down, TouchPhase phase)
    {
        // held is set before the engine calls so that Wait sees the new state.
        held = down;
        Engine.SetMouse(mouse, down);
        if (Mobile) Engine.SetTouches(new Touch(0, new Vector2(mouse.x, mouse.y), phase));
    }

    static void Wait(int n)
    {
        for (int i = 0; i < n; i++)
        {
            // On phones, a held finger sends Stationary each waited frame.
            if (held && Mobile) Engine.SetTouches(new Touch(0, new Vector2(mouse.x, mouse.y), TouchPhase.Stationary));
            Engine.Step();
        }
    }

    // Puts the pointer on the active object NAME (dy pixels above it), through the first enabled camera that sees it.
    static bool Point(string name, float dy)
    {
        // Takes the first active object with that exact name.
        var go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (go == null) { Print("no active object " + name); return false; }
        foreach (var o in Engine.Objects)
        {
            // Cameras are tried in the order of Engine.Objects; only enabled cameras on active
            // objects count.
            var cam = o.activeInHierarchy ? o.GetComponent<Camera>() : null;
            if (cam == null || !cam.enabled) continue;
            var p = cam.WorldToScreenPoint(go.transform.position);
            // A negative z means the point is behind the camera; points off the screen rectangle
            // are skipped too.
            if (p.z < 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
            mouse = new Vector3(p.x, p.y + dy, 0);
            return true;
        }
        Print("no camera sees " + name);
        return false;
    }

    static void Show(string name)
    {
        // "show gui" lists what was drawn instead of an object.
        if (name == "gui") { foreach (var s in Engine.GuiDrawn) Print(s); return; }
        var go = Engine.FindAny(name);
        if (go == null)
        {
            // Otherwise the name is looked up as a type in the game's assembly, and its public
            // static fields are printed.
            var type = typeof(GameConstants).Assembly.GetType(name);
            if (type == null) { Print("no object " + name); return; }
            Print(name + ": " + string.Join(", ", type.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.Name + " = " + Value(f.GetValue(null), 0))));
            return;
        }
        var t = go.transform;
        // "(self off)" marks an object that is itself switched off.
        Print($"{go.name}: active {go.activeInHierarchy}{(go.activeSelf ? "" : " (self off)")}, position {V(t.position)}, rotation {V(t.eulerAngles)}, scale {V(t.localScale)}");
        var text = go.GetComponent<TextMesh>();
        if (text != null) Print("  text: " + text.text);
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null) Print("  sprite: " + sprite.sprite.name);
        var rend = go.GetComponent<Renderer>();
        if (rend != null && rend.sharedMaterial != null) Print("  material: " + rend.sharedMaterial.name);
        var audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) Print("  audio: playing");
        var cam = go.GetComponent<Camera>();
        if (cam != null) Print("  camera: " + (cam.enabled ? "enabled" : "disabled"));
        // Prints each behaviour with its public fields, leaving out those declared by the engine's
        // own assembly.
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            // Null entries in the component list are skipped.
            if (c == null) continue;
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.DeclaringType.Assembly != typeof(GameObject).Assembly)
                .Select(f => f.Name + " = " + Value(f.GetValue(c), 0)).ToList();
            Print($"  {c.GetType().Name}{(c.enabled ? "" : " (disabled)")}{(fields.Count > 0 ? ": " : "")}{string.Join(", ", fields)}");
        }
    }

    static string V(Vector3 v) => FormattableString.Invariant($"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})");

    static string Value(object v, int depth)
    {
        switch (v)
        {
            case null: return "None";
            // A destroyed Unity object tests false, so it prints as None.
            case UnityEngine.Object o: return o ? o.name : "None";
            case string s: return "\"" + s + "\"";
            // Floats print with up to three decimals.
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
            case Vector3 v3: return V(v3);
            case Vector2 v2: return FormattableString.Invariant($"({v2.x:0.##}, {v2.y:0.##})");
            case Quaternion q: return V(q.eulerAngles);
            // Strings are matched above this case, so they print quoted rather than as a list of
            // characters.
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(x => Value(x, depth + 1))) + "]";
        }
        var type = v.GetType();
        // Values at depth 2 or more fall back to ToString. A top-level value expands its fields at
        // depth 1, and those fields expand theirs at depth 2, so at most two levels of braces
        // print.
        if (type.IsPrimitive || type.IsEnum || depth > 1 || type.Assembly == typeof(GameObject).Assembly) return v.ToString();
        return "{" + string.Join(", ", type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " = " + Value(f.GetValue(v), depth + 1))) + "}";
    }
}
