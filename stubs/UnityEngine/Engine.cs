// Stand-in for the Unity engine: the objects, components and engine rules that the game's scripts
// rest on, and Host, which plays the engine's own part (scenes built in code, frames, held keys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name, tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is sent, and Awake waits for
        /// the next Step.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0]
            : components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Position and rotation are world values; the local ones follow the parent.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Console.WriteLine(message);
        public void StartCoroutine(IEnumerator routine) => Host.Advance(new Host.Routine { body = routine }, true);
        public void Invoke(string methodName, float time) =>
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, next = Host.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // As in the engine, a repeating invoke needs a positive rate.
            if (repeatRate <= 0.00001f) throw new ArgumentException("Invoke repeat rate has to be larger than 0.00001F");
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, next = Host.time + time, rate = repeatRate });
        }
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public float progress;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        /// <summary>
        /// Only stored: nothing here moves a body by velocity or gravity, unlike Unity's physics.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A box along the axes: world position plus center, size.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
        /// <summary>
        /// The box ignores rotation and scale, unlike Unity, where it turns and scales with its
        /// transform.
        /// </summary>
        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
        internal bool Overlaps(BoxCollider other)
        {
            for (int axis = 0; axis < 3; axis++)
                if (min[axis] >= other.max[axis] || other.min[axis] >= max[axis]) return false;
            return true;
        }
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box on a layer in layerMask that the ray meets within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 way = direction.normalized;
            foreach (BoxCollider box in Host.Boxes().Where(b => (1 << b.gameObject.layer & layerMask) != 0))
            {
                // near starts at 0, so a box around the origin is hit at distance 0; Unity's
                // raycast does not report colliders it starts inside.
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float t1 = (box.min[axis] - origin[axis]) / way[axis], t2 = (box.max[axis] - origin[axis]) / way[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far) hitInfo.distance = Math.Min(hitInfo.distance, near);
            }
            return hitInfo.distance <= maxDistance;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioClip { }
    public class Sprite { }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> Played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { Played.Add(clip); }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; no animation plays.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed frame length times timeScale, not a measured frame time as in Unity.
        /// </summary>
        public static float deltaTime => Host.Frame * timeScale;
    }

    public enum RuntimePlatform { Android }
    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Keys.Contains(key);
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.example.drivinggame";
        public static int loadedLevel => Host.loaded;
        public static void LoadLevel(int index) { Host.pending = index; }
        public static void LoadLevel(string name) { Host.pending = name; }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            // progress stays 0 here, unlike Unity, so a coroutine yielding this never resumes; the
            // load still happens at the frame's end through pending.
            return new AsyncOperation();
        }
        public static void Quit() { Host.Ended = true; }
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
            Host.LastUrl = url;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory and for ints only; Unity writes PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class HeaderAttribute : Attribute
    {
        public int order;
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class MultilineAttribute : Attribute { }

    /// <summary>
    /// The engine's own part: scenes built in code under a build index and name, frames of a fixed
    /// length, the keys held down. Each frame: Awake, Start, Update, invokes and coroutines,
    /// LateUpdate, triggers, then a requested scene load.
    /// </summary>
    public static class Host
    {
        public const float Frame = 0.02f;
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static string LastUrl;
        public static bool Ended;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<object, (int index, Action build)> scenes = new Dictionary<object, (int, Action)>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static double time;
        internal static int frames, loaded;
        internal static object pending;

        internal class Invocation { public MonoBehaviour owner; public string method; public double next; public float rate; }
        internal class Routine { public IEnumerator body; public Func<bool> ready; }

        public static void Register(int index, string name, Action build) { scenes[index] = scenes[name] = (index, build); }

        /// <summary>Drops the loaded scene with its invokes and coroutines and builds the asked one.</summary>
        public static void Load(object level)
        {
            (int index, Action build) = scenes[level];
            // Every object is dropped; there is no DontDestroyOnLoad to keep one.
            objects = new List<GameObject>();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            pending = null;
            loaded = index;
            build();
        }

        /// <summary>Runs frames for this span of game time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Frame); n > 0 && !Ended; n--) Step();
        }

        /// <summary>The first such component in the loaded scene, on an active object or not.</summary>
        public static T Find<T>() => objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        internal static IEnumerable<BoxCollider> Boxes() =>
            objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null && b.enabled);

        internal static void Advance(Routine routine, bool first)
        {
            if (first) routines.Add(routine);
            if (!routine.body.MoveNext()) { routines.Remove(routine); return; }
            object wait = routine.body.Current;
            int frame = frames;
            double until = time + ((wait as WaitForSeconds)?.seconds ?? 0);
            if (wait is AsyncOperation load) routine.ready = () => load.progress >= 1;
            else if (wait is WaitForSeconds) routine.ready = () => time >= until;
            else routine.ready = () => frames > frame;
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Step()
        {
            frames++;
            time += Frame * Time.timeScale;
            List<MonoBehaviour> all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in all)
                if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; b.Send("Awake"); }
            foreach (MonoBehaviour b in all)
                if (b.awoken && !b.started && Live(b)) { b.started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in all)
                if (b.started && Live(b)) b.Send("Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (i.next > time || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.next += i.rate; else invokes.Remove(i);
                i.owner.Send(i.method);
            }
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.ready()) Advance(r, false);
            foreach (MonoBehaviour b in all)
                if (b.started && Live(b)) b.Send("LateUpdate");
            // Triggers come after LateUpdate here; in Unity the physics step with its trigger
            // messages comes before Update.
            Triggers();
            if (pending != null) Load(pending);
        }

        /// <summary>An object with a Rigidbody hears when its box starts or stops overlapping another.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = Boxes().ToList();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider a in boxes.Where(b => b.GetComponent<Rigidbody>() != null))
                foreach (BoxCollider b in boxes)
                    if (a != b && a.Overlaps(b)) now.Add((a, b));
            foreach ((BoxCollider a, BoxCollider b) in now.Except(touching).ToList())
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>()) m.Send("OnTriggerEnter", b);
            foreach ((BoxCollider a, BoxCollider b) in touching.Except(now).ToList())
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>()) m.Send("OnTriggerExit", b);
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.iOS { }
