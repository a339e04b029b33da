// Stand-in for the Unity player loop (not part of Unity's API): the scene registry, object lists,
// lifecycle messages found by name, coroutines, Invoke, deferred Destroy, scene loads, placeholders
// for what a composed scene does not hold, and the input the start program feeds in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        const double FrameStep = 0.02, Eps = 1e-6;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<string, (int index, Action compose)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int hold;
        static string pendingLoad;
        static AsyncOperation pendingAsync;
        static bool prevHeld;
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

        public static string SceneName { get; private set; } = "";
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>Exceptions thrown by game scripts (Unity logs them and goes on).</summary>
        public static readonly List<string> Errors = new List<string>();
        public static Vector3 MousePosition;
        public static bool MouseHeld;
        public static void KeyDown(KeyCode k) => nextDown.Add(k);
        public static void KeyUp(KeyCode k) => nextUp.Add(k);

        // ---- registry and control ----

        public static void RegisterScene(int buildIndex, string name, Action compose) => scenes[name] = (buildIndex, compose);
        public static void RegisterResource(string path, Object asset) => Resources.assets[path] = asset;
        internal static string SceneNameOf(int index) => scenes.FirstOrDefault(s => s.Value.index == index).Key ?? ("#" + index);

        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            MarkAsset(g);
            return g;
        }

        public static void Reset()
        {
            all.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
            PlayerPrefs.DeleteAll(); Resources.assets.Clear(); Resources.blanks.Clear();
            Time.now = Time.unscaled = Time.levelLoad = 0; Time.frameCount = 0; Time.timeScale = 1f; Time.deltaTime = 0;
            SceneName = ""; pendingLoad = null; pendingAsync = null; hold = 0;
            OpenedUrls.Clear(); Errors.Clear();
            MousePosition = Vector3.zero; MouseHeld = prevHeld = false;
            nextDown.Clear(); nextUp.Clear(); Input.keysDown.Clear(); Input.keysUp.Clear();
            Screen.SetResolution(1334, 750, true); AudioListener.volume = 1f; Application.targetFrameRate = -1;
            Random.Reset();
            Purchasing.StandInStore.Reset(); Advertisements.Advertisement.Reset();
            ChartboostSDK.Chartboost.Reset(); StandInAnalytics.Reset();
        }

        /// <summary>Every live scene object (persistent ones included), roots in creation order, depth first.</summary>
        public static IEnumerable<GameObject> Objects => Live().Where(g => g.rect.parentT == null).SelectMany(Tree);
        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.rect.children.ToList().SelectMany(c => Tree(c.owner)));

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += FrameStep * Time.timeScale;
            Time.unscaled += FrameStep;
            Input.mouseDown = MouseHeld && !prevHeld;
            Input.mouseUp = !MouseHeld && prevHeld;
            (Input.keysDown, nextDown) = (nextDown, new HashSet<KeyCode>());
            (Input.keysUp, nextUp) = (nextUp, new HashSet<KeyCode>());

            RunStarts();
            foreach (var b in behaviours.ToList()) if (Runs(b)) Call(b, "Update");
            TickCoroutines();
            TickInvokes();
            foreach (var b in behaviours.ToList()) if (Runs(b)) Call(b, "LateUpdate");

            foreach (var d in destroys.Where(d => Time.now >= d.at - Eps).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            behaviours.RemoveAll(b => b.destroyed);
            prevHeld = MouseHeld;
            if (pendingLoad != null)
            {
                string s = pendingLoad;
                pendingLoad = null;
                LoadScene(s);
            }
            else if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                var op = pendingAsync;
                pendingAsync = null;
                LoadScene(op.scene);
                op.isDone = true;
                op.progress = 1f;
            }
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var scene))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                Console.WriteLine("[scene] not registered: " + name);
                return;
            }
            foreach (var g in Live().Where(g => g.rect.parentT == null && !g.persistent).ToList()) DestroyNow(g);
            SceneName = name;
            Time.levelLoad = Time.now;
            int first = all.Count;
            hold++;
            try { scene.compose(); }
            finally { hold--; }
            var created = all.Skip(first).Where(g => !g.destroyed && !g.isAsset && !g.hidden).ToList();
            foreach (var g in created)
                foreach (var mb in g.components.OfType<MonoBehaviour>()) FillPlaceholders(mb);
            foreach (var g in created)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (g.activeInHierarchy) Wake(mb);
        }

        internal static void RequestLoad(string name) => pendingLoad = name;
        internal static AsyncOperation RequestAsync(string name) =>
            pendingAsync = new AsyncOperation { scene = name, progress = 0.9f };

        // ---- objects ----

        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && !g.isAsset && !g.hidden);
        internal static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;
        internal static void Created(GameObject g) => all.Add(g);

        internal static void MarkAsset(GameObject g)
        {
            g.isAsset = true;
            foreach (var c in g.rect.children) MarkAsset(c.owner);
        }

        internal static Transform BlankChild(Transform parent, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent, false);
            return g.transform;
        }

        internal static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            bool exists = false;
            foreach (var g in Live().Where(g => g.name == parts[0]).ToList())
            {
                Transform t = g.rect;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.owner.name == parts[i]);
                if (t == null) continue;
                if (t.owner.activeInHierarchy) return t.owner;
                exists = true;
            }
            if (exists) return null;
            // When no live object has the first name, a root of that name is created, the rest of
            // the path is looked up through rect.Find, and that object is returned if it is
            // active, whereas Unity's GameObject.Find returns null for an object that does not
            // exist.
            var root = Live().FirstOrDefault(g => g.name == parts[0]) ?? new GameObject(parts[0]);
            var leaf = parts.Length == 1 ? root.rect : root.rect.Find(string.Join("/", parts.Skip(1)));
            return leaf.owner.activeInHierarchy ? leaf.owner : null;
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return g.rect;
            var c = (Component)Activator.CreateInstance(type);
            c.owner = g;
            g.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (hold == 0 && !g.isAsset)
                {
                    FillPlaceholders(mb);
                    if (g.activeInHierarchy) Wake(mb);
                }
            }
            return c;
        }

        internal static void KeepOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g == null) return;
            while (g.rect.parentT != null) g = g.rect.parentT.owner;
            g.persistent = true;
        }

        // ---- lifecycle ----

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.activeFlag == value) return;
            bool was = g.activeInHierarchy;
            g.activeFlag = value;
            HierarchyMoved(g, was);
        }

        internal static void HierarchyMoved(GameObject g, bool wasActive)
        {
            if (hold > 0 || g.isAsset || g.destroyed) return;
            bool now = g.activeInHierarchy;
            if (!wasActive && now) Activate(g);
            else if (wasActive && !now) Deactivate(g);
        }

        static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (g.activeInHierarchy) Wake(mb);
            foreach (var c in g.rect.children.ToList())
                if (c.owner.activeFlag) Activate(c.owner);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Call(mb, "OnDisable");
                }
            foreach (var co in coroutines.Where(c => c.owner.owner == g)) co.done = true;
            foreach (var c in g.rect.children.ToList()) Deactivate(c.owner);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                FillPlaceholders(mb);
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || hold > 0 || mb.owner == null || mb.owner.isAsset || !mb.owner.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        /// <summary>Start for every awake, active behaviour that has not had it, as the next frame begins with.</summary>
        public static void RunStarts()
        {
            while (true)
            {
                var pending = behaviours.Where(b => !b.started && b.awoken && Active(b)).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                    if (!b.started && Active(b))
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
            }
        }

        static bool Active(MonoBehaviour b) => !b.destroyed && b.enabled && !b.owner.isAsset && b.owner.activeInHierarchy;
        static bool Runs(MonoBehaviour b) => b.started && Active(b);

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(AnyInstance).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return methods[(type, name)] = m;
        }

        static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return;
            try
            {
                if (m.Invoke(b, null) is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e) { Report(b, name, e.InnerException); }
        }

        static void Report(MonoBehaviour b, string where, Exception e)
        {
            string msg = "Exception in " + b.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(msg);
            Console.Error.WriteLine(msg + Environment.NewLine + e.StackTrace);
        }

        internal static void SendMessage(GameObject g, string name)
        {
            bool received = false;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (Method(mb.GetType(), name) != null)
                {
                    received = true;
                    Call(mb, name);
                }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            var co = new Coroutine { owner = b, root = routine };
            if (!b.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            foreach (var co in coroutines.Where(c => c.owner == b && c.root == routine)) co.done = true;
        }

        internal static void StopAll(MonoBehaviour b)
        {
            foreach (var co in coroutines.Where(c => c.owner == b)) co.done = true;
        }

        static void Step(Coroutine co)
        {
            co.lastStepFrame = Time.frameCount;
            co.waitUntil = 0;
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(co.owner, "coroutine", e);
                    co.done = true;
                    return;
                }
                if (!more) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.waitUntil = Time.now + w.seconds; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case Coroutine other: co.waitFor = other; return;
                    // Any other yielded value resumes on the next frame's tick, while Unity
                    // resumes after WaitForEndOfFrame late in the same frame and after a yielded
                    // AsyncOperation only once the operation completes.
                    default: return;
                }
            }
        }

        static void TickCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.owner.activeInHierarchy)) co.done = true;
                if (co.done || co.lastStepFrame == Time.frameCount) continue;
                if (co.waitFor != null)
                {
                    if (!co.waitFor.done) continue;
                    co.waitFor = null;
                }
                if (Time.now < co.waitUntil - Eps) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Invoke(MonoBehaviour b, string method, float t) => invokes.Add((b, method, Time.now + t));

        static void TickInvokes()
        {
            foreach (var inv in invokes.Where(i => Time.now >= i.at - Eps).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method);
            }
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroys.Add((obj, Time.now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // A Transform argument destroys its whole object here, whereas Unity refuses to
            // destroy a Transform component and logs an error.
            if (obj is GameObject g) DestroyTree(g);
            else if (obj is Transform t) DestroyTree(t.owner);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Call(mb, "OnDisable");
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// No OnDestroy message is sent to the behaviours marked destroyed here or in DestroyNow,
        /// though Unity sends OnDestroy to the behaviours of destroyed objects that had been
        /// active.
        /// </summary>
        static void DestroyTree(GameObject g)
        {
            if (g.activeInHierarchy && !g.isAsset) Deactivate(g);
            var tree = Tree(g).ToList();
            foreach (var o in tree)
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
            }
            g.rect.parentT?.children.Remove(g.rect);
            var gone = new HashSet<GameObject>(tree);
            all.RemoveAll(gone.Contains);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object, such as a ScriptableObject, comes back as a fresh default instance
            // with none of its field values, whereas Unity's Instantiate copies the original's
            // serialized data.
            if (src == null) return (Object)Activator.CreateInstance(original.GetType());
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            hold++;
            try
            {
                copy = CloneTree(src, null, map);
                foreach (var kv in map.ToList())
                    if (kv.Key is Component from && !(from is Transform)) CopyFields(from, (Component)kv.Value, map);
            }
            finally { hold--; }
            copy.name = src.name + "(Clone)";
            if (position.HasValue)
            {
                copy.rect.localPosition = position.Value;
                copy.rect.localRotation = rotation;
            }
            foreach (var o in Tree(copy))
                foreach (var mb in o.components.OfType<MonoBehaviour>()) FillPlaceholders(mb);
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeFlag = src.activeFlag;
            var r = g.rect;
            r.localPosition = src.rect.localPosition;
            r.localScale = src.rect.localScale;
            r.localRotation = src.rect.localRotation;
            r.sizeDelta = src.rect.sizeDelta;
            r.anchoredPosition = src.rect.anchoredPosition;
            if (parent != null)
            {
                r.parentT = parent;
                parent.children.Add(r);
            }
            map[src] = g;
            map[src.rect] = r;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.owner = g;
                g.components.Add(n);
                if (n is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = n;
            }
            foreach (var child in src.rect.children.ToList()) CloneTree(child.owner, r, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engine = IsEngineType(t);
                foreach (var f in t.GetFields(AnyInstance))
                    if (engine || IsSerialized(f)) f.SetValue(to, MapValue(f.GetValue(from), map));
            }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Events.UnityEvent e:
                    var copied = (Events.UnityEvent)Activator.CreateInstance(e.GetType());
                    foreach (var (target, method, argument) in e.persistentCalls)
                        copied.AddPersistentCall((Object)MapValue(target, map), method, MapValue(argument, map));
                    return copied;
                case Array a:
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                    return copy;
                case IList list when v.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in list) l.Add(MapValue(x, map));
                    return l;
                default: return v;
            }
        }

        // ---- placeholders ----

        static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        /// <summary>Unity's serializer gives a script's null strings, arrays and lists empty values; here null
        /// engine-type fields and array elements also get blank placeholders, as an unset inspector slot would
        /// otherwise throw where the scene is not written.</summary>
        static void FillPlaceholders(MonoBehaviour mb)
        {
            if (IsEngineType(mb.GetType()) || mb.owner.isAsset) return;
            for (var t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(AnyInstance).Where(IsSerialized))
                {
                    var ft = f.FieldType;
                    object v = f.GetValue(mb);
                    if (ft == typeof(string)) { if (v == null) f.SetValue(mb, ""); }
                    else if (ft.IsArray)
                    {
                        var et = ft.GetElementType();
                        if (v == null) f.SetValue(mb, Array.CreateInstance(et, 0));
                        else if (typeof(Object).IsAssignableFrom(et) && IsEngineType(et))
                        {
                            var a = (Array)v;
                            for (int i = 0; i < a.Length; i++)
                                if ((Object)a.GetValue(i) == null) a.SetValue(Blank(et, f.Name + i), i);
                        }
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && IsEngineType(ft) && (Object)v == null) f.SetValue(mb, Blank(ft, f.Name));
                    else if (v == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(ft));
                }
        }

        static Object Blank(Type t, string name)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var g = new GameObject(name) { hidden = true };
                return t == typeof(GameObject) ? g : g.GetComponent(t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) ? typeof(Transform) : t);
            }
            var o = (Object)Activator.CreateInstance(t);
            o.name = name;
            return o;
        }
    }
}
