// Stand-in for the Unity engine: objects, components, the messages Unity sends them,
// scenes and the frame loop that the host drives. No rendering, editor or asset loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only GameObjects are accepted here, and a component throws an invalid cast; Unity
        /// destroys just that component.
        /// </summary>
        public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);

        /// <summary>
        /// A component throws an invalid cast here; Unity keeps that component's GameObject across
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // Clones the object with its components; references into the original point into the clone.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Child objects are not cloned here, and every field is copied, serialized or not;
            // Unity clones the whole hierarchy and copies only serialized fields.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, active = original.active };
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                map[component] = clone;
                copy.components.Add(clone);
            }
            foreach (var clone in copy.components)
                for (var type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(clone) is object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(clone, mapped);
            copy.transform = (Transform)map[original.transform];
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Host.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            component.transform = transform ?? component as Transform;
            components.Add(component);
            if (component is MonoBehaviour behaviour && !Host.building && activeInHierarchy) Host.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            var before = Host.objects.Where(o => o.activeInHierarchy).ToHashSet();
            active = value;
            if (!Host.building)
                foreach (var o in Host.objects.ToList())
                    if (before.Contains(o) != o.activeInHierarchy) Host.Toggle(o);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// An undefined tag just compares false here; Unity reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Here this is a plain field that ignores the parent; in Unity, position is in world space
        /// and moves with the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        // Runs to the first yield at once; later steps run in the frame loop.
        public void StartCoroutine(IEnumerator routine)
        {
            // Nothing is returned here, whereas Unity returns a Coroutine handle. The routine also
            // starts on an inactive object, where Unity refuses to start it.
            var coroutine = new Host.Coroutine { owner = this, steps = routine };
            Host.coroutines.Add(coroutine);
            Host.Step(coroutine);
        }
    }

    public class ScriptableObject : Object { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    // The host's side: scenes by name and the frame loop with Unity's messages.
    public static class Host
    {
        public const float step = 1f / 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quit;
        internal static bool building;
        internal static string sceneToLoad;
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public bool realtime;
        }

        public static void Register(string name, Action build) => scenes[name] = build;

        // Takes an object out of the scene: a template for Instantiate that gets no messages.
        public static GameObject Prefab(GameObject template)
        {
            objects.Remove(template);
            return template;
        }

        // Starts the engine anew: destroys everything, then loads the first scene.
        public static void Start(string firstScene)
        {
            foreach (var o in objects.ToList()) Destroy(o);
            coroutines.Clear();
            doomed.Clear();
            Physics2D.touching.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            Time.time = Time.unscaledTime = 0;
            quit = false;
            Load(firstScene);
        }

        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += step;
            foreach (var b in Active<MonoBehaviour>())
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Physics2D.Step();
            foreach (var b in Active<MonoBehaviour>())
                if (b.started && Alive(b)) Send(b, "Update");
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && (c.realtime ? Time.unscaledTime : Time.time) >= c.resumeAt) Step(c);
            foreach (var o in doomed.ToList()) Destroy(o);
            doomed.Clear();
            if (sceneToLoad != null) Load(sceneToLoad);
            Input.mouseButton = false;
            Input.key = KeyCode.None;
        }

        // The components of type T on the active objects, as they are now.
        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();

        static bool Alive(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        static void Load(string name)
        {
            sceneToLoad = null;
            foreach (var o in objects.ToList())
                if (!o.kept) Destroy(o);
            scene = name;
            var first = objects.Count;
            building = true;
            scenes[name]();
            building = false;
            foreach (var o in objects.Skip(first).ToList())
                if (o.activeInHierarchy) Wake(o);
        }

        internal static void Wake(GameObject o)
        {
            foreach (var b in o.GetComponents<MonoBehaviour>()) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        internal static void Toggle(GameObject o)
        {
            if (o.activeInHierarchy) Wake(o);
            else
                foreach (var b in o.GetComponents<MonoBehaviour>()) Disable(b);
        }

        static void Disable(MonoBehaviour b)
        {
            coroutines.RemoveAll(c => c.owner == b);
            Send(b, "OnDisable");
        }

        static void Destroy(GameObject o)
        {
            if (o.destroyed) return;
            foreach (var b in o.GetComponents<MonoBehaviour>())
            {
                if (o.activeInHierarchy) Disable(b);
                if (b.awake) Send(b, "OnDestroy");
            }
            o.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
            objects.Remove(o);
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.steps.MoveNext())
                {
                    coroutines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                coroutines.Remove(c);
                return;
            }
            c.realtime = c.steps.Current is WaitForSecondsRealtime;
            c.resumeAt = c.steps.Current switch
            {
                WaitForSeconds wait => Time.time + wait.seconds,
                WaitForSecondsRealtime wait => Time.unscaledTime + wait.seconds,
                _ => 0
            };
        }

        // Calls a message by name, private or public; an exception is logged, as Unity does.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
