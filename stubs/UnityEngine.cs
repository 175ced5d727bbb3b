// Stand-in for the Unity engine, which is not rebuilt here. It holds one loaded scene of
// GameObjects and their components, and Host.Frame runs one frame of it: Awake, Start and Update,
// then the Invokes and coroutines that are due. Audio, animation and rendering are devices: they do
// nothing but keep what they were last given. Only what the game's scripts call, and what a host
// needs to build a scene and run it, is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static Object FindObjectOfType(Type type)
        {
            foreach (var gameObject in Host.Objects.Where(o => o.activeInHierarchy))
                foreach (var component in gameObject.components)
                    if (type.IsInstanceOfType(component)) return component;
            return null;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity calls Awake at once when a component is added to an active object; here Awake
        /// waits for the next Host.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);

        /// <summary>
        /// Unlike Unity, coroutines run on after their object is deactivated. Only
        /// WaitForSecondsRealtime delays a step; any other yielded value counts as no wait.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Step(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        /// <summary>
        /// Moving a parent here leaves its children's positions unchanged, unlike Unity.
        /// </summary>
        public Transform parent;
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(float x, float y, float z, float w);

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
    }

    public class Collider : Component { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void CrossFade(string animation) => playing = animation;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public class WaitForSecondsRealtime
    {
        public readonly float waitTime;
        public WaitForSecondsRealtime(float time) => waitTime = time;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        /// <summary>
        /// Values live only in memory; Unity saves them.
        /// </summary>
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    /// <summary>The engine's player loop, which a host drives one frame at a time.</summary>
    public static class Host
    {
        // Frame lengths are floats: a due time within this of the clock counts as reached.
        const double Slack = 1e-4;
        internal static List<GameObject> Objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, string method, double due)> invokes = new();
        static readonly List<(IEnumerator routine, double due)> routines = new();
        static double time, realtime;

        /// <summary>Runs one frame that lasts this many seconds of real time.</summary>
        public static void Frame(float seconds)
        {
            realtime += seconds;
            time += seconds * Time.timeScale;
            foreach (var b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in Behaviours().Where(b => b.awoken && !b.started && Running(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started && Running(b))) Send(b, "Update");
            foreach (var call in invokes.Where(i => i.due <= time + Slack).ToList())
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            foreach (var wait in routines.Where(r => r.due <= realtime + Slack).ToList())
            {
                routines.Remove(wait);
                Step(wait.routine);
            }
        }

        static bool Running(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours() =>
            Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Send(MonoBehaviour target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                Type.EmptyTypes)?.Invoke(target, null);

        internal static void Invoke(MonoBehaviour target, string method, float delay) =>
            invokes.Add((target, method, time + delay));

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, realtime + (routine.Current is WaitForSecondsRealtime wait ? wait.waitTime : 0)));
        }

        internal static void Clear()
        {
            Objects = new List<GameObject>();
            invokes.Clear();
            routines.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Ends the loaded scene: its objects, Invokes and coroutines are gone.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.Clear();
            active.name = sceneName;
        }

        public static Scene GetActiveScene() => active;
    }
}
