// Stand-in for Unity's static services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// Resources, Physics and SceneManager. State lives here; UnityEngine.StandIn.Engine advances it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaled, levelLoad;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static float unscaledTime => (float)unscaled;
        public static float timeSinceLevelLoad => (float)(now - levelLoad);
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool mouseDown, mouseUp;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition => Engine.MousePosition;
        /// <summary>
        /// Always an empty array, unlike Unity, which reports the current touches.
        /// </summary>
        public static Touch[] touches => new Touch[0];
        public static bool GetMouseButton(int button) => button == 0 && Engine.MouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1334;
        public static int height { get; private set; } = 750;
        /// <summary>
        /// The fullscreen argument is ignored and width and height simply change; Unity applies the
        /// resolution to the display.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName => Engine.SceneName;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        /// <summary>
        /// Unity opens the link in the platform's browser; this stub only prints it and appends it
        /// to Engine.OpenedUrls.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
            Engine.OpenedUrls.Add(url);
        }
    }

    public static class Debug
    {
        public static bool quiet;
        public static void Log(object message) { if (!quiet) Console.Error.WriteLine(message); }
        public static void LogError(object message) { if (!quiet) Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// An empty body: values stay in memory, unlike Unity, whose Save writes the preferences to
        /// disk.
        /// </summary>
        public static void Save() { }

        /// <summary>Stand-in only: every stored value as "key=marker:value" lines (i int, f float, s string).</summary>
        public static IEnumerable<string> Lines() => values.Select(kv => kv.Key + "=" + kv.Value switch
        {
            int i => "i:" + i.ToString(CultureInfo.InvariantCulture),
            float f => "f:" + f.ToString("R", CultureInfo.InvariantCulture),
            _ => "s:" + ((string)kv.Value).Replace("\\", "\\\\").Replace("\n", "\\n")
        });

        /// <summary>Stand-in only: loads the file written by SaveFile (missing file: nothing).</summary>
        public static void LoadFile(string path)
        {
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq < 1 || line.Length < eq + 3) continue;
                string key = line.Substring(0, eq), val = line.Substring(eq + 3);
                switch (line[eq + 1])
                {
                    case 'i': values[key] = int.Parse(val, CultureInfo.InvariantCulture); break;
                    case 'f': values[key] = float.Parse(val, CultureInfo.InvariantCulture); break;
                    default: values[key] = val.Replace("\\n", "\n").Replace("\\\\", "\\"); break;
                }
            }
        }

        public static void SaveFile(string path) => File.WriteAllLines(path, Lines());
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var a) && a is T t) return t;
            var type = typeof(T) == typeof(Object) ? typeof(GameObject) : typeof(T);
            // Unity's Load returns null for a path with no asset; this stub creates a blank object
            // or prefab once for each path and type and returns that same object on later calls.
            if (!blanks.TryGetValue((path, type), out var blank))
            {
                blank = type == typeof(GameObject) ? Engine.Prefab(path) : (Object)Activator.CreateInstance(type);
                blank.name = path;
                blanks[(path, type)] = blank;
            }
            return (T)blank;
        }
    }

    public static class Physics
    {
        /// <summary>Nearest enabled collider on an active object whose box (position +- scale/2 in x and y) holds the ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Unlike Unity's Raycast, this stub ignores the ray's direction and length and each
            // collider's shape, testing only the transform's scale box, and it treats the smallest
            // z as the nearest hit.
            hitInfo = default;
            Collider best = null;
            float bestZ = float.MaxValue;
            foreach (var g in Engine.Live().Where(o => o.activeInHierarchy))
                foreach (var c in g.components.OfType<Collider>())
                {
                    if (!c.enabled || c.destroyed) continue;
                    Vector3 p = g.transform.position, s = g.transform.localScale;
                    if (Math.Abs(ray.origin.x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(ray.origin.y - p.y) <= Math.Abs(s.y) / 2 && p.z < bestZ)
                    {
                        best = c;
                        bestZ = p.z;
                    }
                }
            if (best == null) return false;
            hitInfo = new RaycastHit { collider = best, point = new Vector3(ray.origin.x, ray.origin.y, bestZ) };
            return true;
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal string scene;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(Engine.SceneNameOf(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestAsync(Engine.SceneNameOf(sceneBuildIndex));
    }
}
