// Small helpers the scene compositions share: plain Unity calls that make an object, nest it,
// place it and give it the UI or collider a script looks up.
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        if (tag != null) g.tag = tag;
        if (!active) g.SetActive(false);
        return g;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active).AddComponent<T>();

    public static Text Text(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>A canvas named "Canvas" the size of the reference screen.</summary>
    public static Canvas Canvas(string name = "Canvas", string tag = null)
    {
        var c = Add<Canvas>(name);
        if (tag != null) c.gameObject.tag = tag;
        ((RectTransform)c.transform).sizeDelta = new Vector2(1334, 750);
        return c;
    }

    /// <summary>The orthographic main camera at z = -10, looking at the origin.</summary>
    public static Camera Camera()
    {
        var cam = Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>The object's button (the stand-in adds one when missing) with its click wired to that public method, as the scene keeps it.</summary>
    public static Button Wire(this GameObject g, Object target, string method, object argument = null)
    {
        var b = g.GetComponent<Button>();
        b.onClick.AddPersistentCall(target, method, argument);
        return b;
    }

    /// <summary>Places the object in the world; with a size it also gets a box collider of that size.</summary>
    public static GameObject At(this GameObject g, float x, float y, float z = 0f, float sizeX = 0f, float sizeY = 0f)
    {
        g.transform.position = new Vector3(x, y, z);
        if (sizeX > 0)
        {
            g.transform.localScale = new Vector3(sizeX, sizeY, 1);
            g.AddComponent<BoxCollider>();
        }
        return g;
    }
}
