// Stand-in for Unity's built-in components and assets the game touches: camera, canvas, audio,
// animator, renderers, materials, sprites, colliders, and the UI components (Text, Image, Button, Slider).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { public Color color = Color.white; }
    public class AudioClip : Object { public float length = 1f; }

    /// <summary>Orthographic camera; screen, viewport and world agree with Screen.width x height.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        float? aspectSet;
        public float aspect { get { return aspectSet ?? (float)Screen.width / Screen.height; } set { aspectSet = value; } }

        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.enabled);

        float HalfWidth => orthographicSize * aspect;
        /// <summary>
        /// Always maps with orthographic math, whatever orthographic says, and ignores the camera's
        /// rotation; Unity uses the camera's projection and full transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / (2 * HalfWidth) + 0.5f, (w.y - c.y) / (2 * orthographicSize) + 0.5f, w.z - c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0)), Vector3.forward);
    }

    public class Canvas : Behaviour { }
    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        double startedAt;
        /// <summary>Stand-in record: clip and volume of the last PlayOneShot, and how many were played.</summary>
        public AudioClip lastOneShot;
        public float lastOneShotVolume;
        public int oneShots;

        /// <summary>
        /// With no clip, a played source counts as playing for one second; Unity plays nothing
        /// without a clip.
        /// </summary>
        public bool isPlaying => playing && (loop || Time.unscaledTime - startedAt < (clip != null ? clip.length : 1f));
        public void Play() { playing = true; startedAt = Time.unscaledTime; }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            lastOneShot = c;
            lastOneShotVolume = volumeScale * AudioListener.volume;
            oneShots++;
        }
    }

    public static class AudioListener { public static float volume = 1f; }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get { return mat ??= new Material { name = name + " material" }; } set { mat = value; } }
        /// <summary>
        /// Same object as material in this stub; in Unity, reading material makes a per-renderer
        /// copy, so the two differ after that.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { mat = value; } }
    }

    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class MeshRenderer : Renderer { }

    public class Collider : Component { public bool enabled = true; }
    public class MeshCollider : Collider { }
    public class BoxCollider : Collider { }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : MonoBehaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class Slider : Selectable
    {
        public float minValue = 0f, maxValue = 1f;
        float v;
        public float value { get { return v; } set { v = Math.Max(minValue, Math.Min(maxValue, value)); } }
    }
}

namespace UnityEngine.Events
{
    /// <summary>The calls a scene keeps on an event (target, public method name, at most one argument);
    /// Invoke runs them in that order.</summary>
    public class UnityEvent
    {
        public readonly List<(Object target, string method, object argument)> persistentCalls = new List<(Object, string, object)>();

        public void AddPersistentCall(Object target, string method, object argument = null) => persistentCalls.Add((target, method, argument));

        public void Invoke()
        {
            foreach (var (target, method, argument) in persistentCalls)
            {
                var args = argument == null ? new object[0] : new[] { argument };
                // Picks the first public method with that name and argument count, ignoring the
                // argument's type; Unity binds a persistent call to the exact signature saved with
                // it.
                target.GetType().GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
            }
        }
    }
}
