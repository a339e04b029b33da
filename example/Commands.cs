// The start's commands: the engine's part a player's input and the screen play in Unity.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Fresh engine, scenes and prefabs registered, prefs loaded, build index 0 loaded.</summary>
    public static void Boot(string prefsFile = null)
    {
        Engine.Reset();
        Scenes.Register();
        if (prefsFile != null) PlayerPrefs.LoadFile(prefsFile);
        Engine.LoadScene(Scenes.Names[0]);
    }

    /// <summary>Runs one command line; one that cannot be read or run answers so, and the session goes on.</summary>
    public static string Run(string line)
    {
        string[] p = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (p[0])
            {
                case "wait": Wait(Number(p[1])); return "ok";
                case "press": return Press(p[1], p.Length > 2 ? p[2] : null);
                case "click": return Click(p[1]);
                case "tap": return Tap(p[1]);
                case "drag": return Drag(p[1], p[2]);
                case "key": return Key(p[1]);
                case "show": return Show();
                case "prefs": return Prefs();
                default: return "unknown command: " + p[0];
            }
        }
        catch (Exception e) { return "cannot run \"" + line + "\": " + OneLine((e.InnerException ?? e).Message); }
    }

    static string OneLine(string message) => string.Join(" ", message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));

    static float Number(string s) => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

    public static void Wait(float seconds) => Engine.Run(seconds);

    /// <summary>
    /// Calls the public method on the active component of that type, as its button would, then runs a frame.
    /// Where the scene wires buttons to that method, it acts only through one that is active and interactable.
    /// </summary>
    public static string Press(string scriptDotMethod, string arg = null)
    {
        Engine.RunStarts();
        int dot = scriptDotMethod.LastIndexOf('.');
        string script = scriptDotMethod.Substring(0, dot), method = scriptDotMethod.Substring(dot + 1);
        bool Calls(Button b, bool withArgument) => b.onClick.persistentCalls.Any(c => c.method == method
            && c.target.GetType().Name == script && (!withArgument || arg == null || ArgumentText(c.argument) == arg));
        var wired = Engine.Objects.SelectMany(g => g.GetComponents<Button>()).Where(b => Calls(b, false)).ToList();
        if (wired.Count > 0)
        {
            var button = wired.FirstOrDefault(b => b.gameObject.activeInHierarchy && b.interactable && Calls(b, true));
            return button == null ? "the button for " + scriptDotMethod + " is not on screen" : Click(button);
        }
        var target = Engine.Objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == script);
        if (target == null) return "no active " + script;
        var m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) return "no method " + scriptDotMethod;
        object[] args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e) { Engine.Frame(); return "error: " + OneLine(e.InnerException.Message); }
        Engine.Frame();
        return "ok";
    }

    static string ArgumentText(object argument) =>
        argument is UnityEngine.Object o ? o.name : string.Format(CultureInfo.InvariantCulture, "{0}", argument);

    /// <summary>The active, interactable Button at that path: its onClick runs, then a frame.</summary>
    public static string Click(string path)
    {
        Engine.RunStarts();
        var button = Lookup(path)?.GetComponents<Button>().FirstOrDefault(b => b.interactable);
        return button == null ? "no clickable button at " + path : Click(button);
    }

    static string Click(Button button)
    {
        try { button.onClick.Invoke(); }
        catch (TargetInvocationException e) { Engine.Frame(); return "error: " + OneLine(e.InnerException.Message); }
        Engine.Frame();
        return "ok";
    }

    static object Convert(string arg, Type t)
    {
        if (t == typeof(int)) return int.Parse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture);
        if (t == typeof(float)) return Number(arg);
        if (t == typeof(GameObject)) return Lookup(arg, false);
        return arg;
    }

    /// <summary>An object by name or a/b path: the active one first, else (when allowed) an inactive one.</summary>
    public static GameObject Lookup(string name, bool activeOnly = true)
    {
        string[] parts = name.Split('/');
        var found = Engine.Objects.Where(g => g.name == parts.Last() && PathEndsWith(g, parts)).ToList();
        return found.FirstOrDefault(g => g.activeInHierarchy) ?? (activeOnly ? null : found.FirstOrDefault());
    }

    static bool PathEndsWith(GameObject g, string[] parts)
    {
        Transform t = g.transform;
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.gameObject.name != parts[i]) return false;
        return true;
    }

    static Vector3 ScreenPoint(GameObject g) => Camera.main.WorldToScreenPoint(g.transform.position);

    /// <summary>Mouse on the object's screen point, button down one frame and up the next.</summary>
    public static string Tap(string name)
    {
        var g = Lookup(name);
        if (g == null) return "no active " + name;
        Engine.MousePosition = ScreenPoint(g);
        Engine.MouseHeld = true;
        Engine.Frame();
        Engine.MouseHeld = false;
        Engine.Frame();
        return "ok";
    }

    /// <summary>Holds button 0 on the object, moves to the target over a few frames and lets go.</summary>
    public static string Drag(string name, string target)
    {
        var g = Lookup(name);
        var to = Lookup(target);
        if (g == null || to == null) return "no active " + (g == null ? name : target);
        Vector3 a = ScreenPoint(g), b = ScreenPoint(to);
        Engine.MousePosition = a;
        Engine.MouseHeld = true;
        Engine.Frame();
        for (int i = 1; i <= 5; i++)
        {
            Engine.MousePosition = a + (b - a) * (i / 5f);
            Engine.Frame();
        }
        Engine.MouseHeld = false;
        Engine.Frame();
        return "ok";
    }

    /// <summary>Key down for a frame, then up for a frame.</summary>
    public static string Key(string k)
    {
        var code = (KeyCode)Enum.Parse(typeof(KeyCode), k, true);
        Engine.KeyDown(code);
        Engine.Frame();
        Engine.KeyUp(code);
        Engine.Frame();
        return "ok";
    }

    /// <summary>The scene's name, the time scale, and the path and text of every active Text.</summary>
    public static string Show()
    {
        Engine.RunStarts();
        var lines = Engine.Objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Text>().Where(t => t.enabled).Select(t => PathOf(g) + ": " + t.text));
        return "scene " + Engine.SceneName + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
            + Environment.NewLine + string.Join(Environment.NewLine, lines);
    }

    public static string PathOf(GameObject g) =>
        g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

    public static string Prefs() => string.Join(Environment.NewLine, PlayerPrefs.Lines());
}
