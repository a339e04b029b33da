// Stand-in for Unity's object model: Object, GameObject, Component, Transform, RectTransform,
// Behaviour, MonoBehaviour, coroutines. The lifecycle itself is driven by UnityEngine.StandIn.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which refuses to construct an Object directly and attaches a native object
    /// behind it, this stub's Object is a plain managed class whose "destroyed" flag alone makes it
    /// compare equal to null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) => !IsNull(o);
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : (o == null && IsNull(this));
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Engine.DestroyLater(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, default);
        public static Object Instantiate(Object original) => Engine.Clone(original, null, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal RectTransform rect;
        internal bool activeFlag = true;
        internal bool isAsset, persistent, hidden;
        public string tag { get; set; } = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject made here gets a RectTransform as its transform, whereas Unity
            // gives a new GameObject a plain Transform.
            rect = new RectTransform();
            rect.owner = this;
            components.Add(rect);
            Engine.Created(this);
        }

        public Transform transform => rect;
        public GameObject gameObject => this;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && !destroyed && (rect.parentT == null || rect.parentT.owner.activeInHierarchy);

        public void SetActive(bool value) => Engine.SetActive(this, value);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // Unlike Unity, whose GetComponent returns null when no match is attached, this stub
            // adds and returns a new component when Engine.IsEngineType accepts the type and it is
            // not abstract, Component, Behaviour or MonoBehaviour.
            return Engine.IsEngineType(type) && !type.IsAbstract && type != typeof(Component) && type != typeof(Behaviour)
                && type != typeof(MonoBehaviour) ? AddComponent(type) : null;
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            T found = FindInChildren<T>(this);
            return found != null ? found : Engine.IsEngineType(typeof(T)) ? GetComponent<T>() : default;
        }
        static T FindInChildren<T>(GameObject g)
        {
            if (!g.activeInHierarchy) return default;
            foreach (var c in g.components) if (c is T t && !c.destroyed) return t;
            foreach (var child in g.rect.children.ToList())
            {
                var r = FindInChildren<T>(child.owner);
                if (r != null) return r;
            }
            return default;
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName);

        public static GameObject Find(string name) => Engine.Find(name);
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner?.rect;
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner == null) base.name = value; else owner.name = value; } }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // World position here is only the sum of the parents' local positions; Unity also
            // applies each parent's rotation and scale.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        /// <summary>
        /// Unity's rotation is the world rotation composed through the parents, but this stub
        /// returns and sets localRotation unchanged.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation.eulerAngles = value; } }
        public void Rotate(Vector3 eulers) => localRotation.eulerAngles += eulers;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = owner.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (p != null && p.owner.isAsset) Engine.MarkAsset(owner);
            Engine.HierarchyMoved(owner, wasActive);
        }

        public int childCount => children.Count;
        /// <summary>
        /// Unity throws for an index at or past childCount; this stub instead creates blank
        /// children named "Child" plus their index until the index exists.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index) Engine.BlankChild(this, "Child" + children.Count);
            return children[index];
        }
        /// <summary>
        /// Unity's Find returns null when a path segment has no matching child; this stub creates a
        /// blank child for each missing segment, so it never returns null.
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                t = t.children.FirstOrDefault(c => c.owner.name == part) ?? Engine.BlankChild(t, part);
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag != value) { enabledFlag = value; Engine.EnabledChanged(this); } }
        }
        public bool isActiveAndEnabled => enabledFlag && owner != null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => Engine.StopAll(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double waitUntil;
        internal Coroutine waitFor;
        internal int lastStepFrame;
        internal bool done;
    }
}
