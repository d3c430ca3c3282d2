// Stand-in for the Unity engine: the scene, its objects and components, and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum FindObjectsSortMode { None }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Unlike Unity, the clone's scripts get no Awake or OnEnable call here; they first run
        /// Start in the next Step.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy(Owner(original), map);
            root.transform.up = null;
            root.name += "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
                Remap(component, map);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Instantiate(original);
            Owner(clone).transform.position = position;
            Owner(clone).transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Time.time + t));

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();

        static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)original.MemberwiseClone();
            map[original] = copy;
            copy.components = original.components.Select(c =>
            {
                var component = (Component)c.MemberwiseClone();
                component.started = false;
                return (Component)(map[c] = component);
            }).ToList();
            copy.transform = (Transform)map[original.transform];
            copy.transform.children = original.transform.children.Select(child => Copy(child.gameObject, map).transform).ToList();
            Engine.scene.Add(copy);
            return copy;
        }

        // Every field that pointed into the original now points at the clone's counterpart.
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out var counterpart))
                        field.SetValue(component, counterpart);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(type => type != typeof(RectTransform)))
                AddComponent(type);
            Engine.scene.Add(this);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This only sets a flag; Unity also sends OnEnable or OnDisable to the object's scripts
        /// when the object's active state changes.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            transform ??= component as Transform;
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// A tag that matches nothing gives null here, including a tag that is not defined, for
        /// which Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// This returns nothing, unlike Unity, which returns a Coroutine that StopCoroutine can
        /// take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class Transform : Component, IEnumerable
    {
        internal Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => up;
            set
            {
                var (keptPosition, keptRotation) = (position, rotation);
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                (position, rotation) = (keptPosition, keptRotation);
            }
        }

        public Vector3 position
        {
            // This ignores the parent's scale, unlike Unity, which scales a child's local offset
            // by its parent's scale. For a parent scaled 2, a child with local offset (0, 0, 1)
            // lands one unit from the parent here, but two units in Unity.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : up.rotation.Inverse * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : up.rotation.Inverse * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    /// <summary>The stand-in's own entry points: the frame loop that the engine runs for a scene.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, audio, destroys.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
            Time.time += deltaTime;
            // This stub never sends Awake, unlike Unity, which calls it before Start.
            foreach (var behaviour in Behaviours())
                if (!behaviour.started && Alive(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            Each("FixedUpdate");
            Physics.Simulate(deltaTime);
            Each("Update");
            foreach (var routine in routines.ToArray())
                if (routine.owner.destroyed || routine.frame < frame && Time.time >= routine.resumeAt && !Advance(routine))
                    routines.Remove(routine);
            Each("LateUpdate");
            AudioSource.Report();
            foreach (var due in doomed.Where(d => d.at <= Time.time).ToArray())
            {
                doomed.Remove(due);
                Kill(due.obj);
            }
            Input.pressed.Clear();
        }

        /// <summary>An empty scene at time 0 with nothing held.</summary>
        public static void Reset()
        {
            scene.Clear();
            doomed.Clear();
            routines.Clear();
            Physics.contacts.Clear();
            AudioSource.begun.Clear();
            Input.Clear();
            Time.time = 0;
            Screen.resolutions = Screen.standard;
        }

        /// <summary>Takes an object and its children out of the scene, to be a template for Instantiate.</summary>
        public static void Prefab(GameObject template)
        {
            scene.Remove(template);
            foreach (Transform child in template.transform)
                Prefab(child.gameObject);
        }

        internal static GameObject[] Live() => scene.Where(g => g.activeInHierarchy).ToArray();
        static MonoBehaviour[] Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        static bool Alive(MonoBehaviour behaviour) => behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (var behaviour in Behaviours())
                if (behaviour.started && Alive(behaviour))
                    Call(behaviour, message);
        }

        /// <summary>Sends a message to every behaviour of the object, as the engine does by name.</summary>
        internal static void Send(GameObject target, string message, object argument)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
                Call(behaviour, message, argument);
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
        }

        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;
            routine.frame = frame;
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            else if (obj is GameObject gameObject)
            {
                scene.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ForEach(child => Kill(child.gameObject));
            }
        }
    }
}
