// The scenes: C# builders standing in for Unity's scene files, and the few helpers they share.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        Engine.RegisterScene("WeaponSelectionScene", BuildWeaponSelection);
        Engine.RegisterScene("Level1", BuildLevel1);
        Engine.RegisterScene("Game", BuildGame);
        Engine.RegisterScene("startScene", BuildStartScene);
        Engine.RegisterScene("fakeHeliScene", BuildFakeHeli);
        Engine.RegisterScene("DemoHeliScene", BuildDemoHeli);
        Engine.RegisterScene("DemoHeliScene2D", BuildDemoHeli2D);
    }

    // An object under parent at local position pos (x, y, z), tagged and active as asked.
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    // A blank placeholder sprite (no art here): a plain texture of w x h pixels.
    public static Sprite Blank(int w = 64, int h = 64, string name = "blank")
    {
        var s = Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    public static SpriteRenderer AddSprite(GameObject go, int w = 64, int h = 64)
    {
        var r = go.AddComponent<SpriteRenderer>();
        r.sprite = Blank(w, h);
        return r;
    }

    // A DialogButton sized sx x sy world units, with a sprite (normal and pressed) and a box collider.
    public static DialogButton Button(string name, GameObject parent, float x, float y, int tagging = 0, string tag = null, float sx = 2, float sy = 1, bool active = true)
    {
        var go = Obj(name, parent, x, y, 0, tag, active);
        go.transform.localScale = new Vector3(sx, sy, 1);
        var b = go.AddComponent<DialogButton>();
        b.texture1 = go.AddComponent<SpriteRenderer>().sprite = Blank(64, 64, "normal");
        b.texture2 = Blank(64, 64, "pressed");
        b.hasTexture = true; b.Tagging = tagging;
        go.AddComponent<BoxCollider>();
        return b;
    }

    public static TextMesh Text(string name, GameObject parent, float x, float y, string text = "", bool active = true)
    {
        var t = Obj(name, parent, x, y, 0, null, active).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    // An orthographic camera at (x, y, -10) looking down +z, size units from its centre to the top edge (Unity's half height).
    public static Camera Cam(string name, float x = 0, float y = 0, float size = 5, string tag = null, GameObject parent = null)
    {
        var c = Obj(name, parent, x, y, -10, tag).AddComponent<Camera>();
        c.orthographic = true;
        c.orthographicSize = size;
        return c;
    }

    public static AudioSource Sound(GameObject go, string clip = "Sound/Button Click2")
    {
        var a = go.AddComponent<AudioSource>();
        a.clip = (AudioClip)Resources.Load(clip, typeof(AudioClip));
        a.playOnAwake = false;
        return a;
    }

    public static GameObject Prefab(GameObject root)
    {
        return Engine.MakePrefab(root);
    }
}
