// Stand-in for the Unity engine: immediate-mode GUI that draws nothing, records what was drawn and answers presses and slider moves.
namespace UnityEngine;

public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

public class GUIStyleState { public Texture2D background; }
public class GUIStyle
{
    public GUIStyleState normal = new(), hover = new(), active = new();
}
public class GUISkin : Object { public GUIStyle button = new(); }

public static class GUI
{
    static GUISkin sk;
    public static GUISkin skin { get => sk ?? (sk = new GUISkin { name = "default" }); set => sk = value; }
    public static int depth { get; set; }

    internal static void Drawn(string s) => Engine.gui.Add(s);
    internal static bool Pressed(string kind, string text, Rect? r, string state = "")
    {
        Drawn(kind + ": " + text + state);
        if (Engine.pressedGui != null && Engine.pressedGui == text) { Engine.pressedGui = null; return true; }
        var m = Input.mousePosition;
        return r.HasValue && Input.GetMouseButtonUp(0) && r.Value.Contains(new Vector2(m.x, Screen.height - m.y));
    }

    public static bool Button(Rect position, string text) => Pressed("button", text, position);
    public static void Label(Rect position, string text) => Drawn("label: " + text);
    public static void DrawTexture(Rect position, Texture image) => Drawn("texture: " + (image == null ? "none" : image.name));
    /// <summary>
    /// Scale mode, alpha blending and aspect are ignored here; Unity applies them when drawing.
    /// </summary>
    public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect = 0f) => DrawTexture(position, image);
    public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
    {
        if (Engine.slider.HasValue) { value = Mathf.Clamp(Engine.slider.Value, leftValue, rightValue); Engine.slider = null; }
        Drawn("slider: " + value);
        return value;
    }
}

public static class GUILayout
{
    /// <summary>
    /// Layout groups do nothing here; Unity uses them to place the controls inside.
    /// </summary>
    public static void BeginArea(Rect screenRect) { }
    public static void EndArea() { }
    public static void BeginVertical(string style) { }
    public static void EndVertical() { }
    public static bool Button(string text) => GUI.Pressed("button", text, null);
    public static void Label(string text) => GUI.Drawn("label: " + text);
    /// <summary>
    /// Returns the text unchanged, whereas Unity returns it with the user's edits.
    /// </summary>
    public static string TextArea(string text) { GUI.Drawn("textarea: " + text); return text; }
    public static bool Toggle(bool value, string text) => GUI.Pressed("toggle", text, null, value ? " [on]" : " [off]") != value;
}
