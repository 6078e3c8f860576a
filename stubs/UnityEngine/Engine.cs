// Stand-in for the Unity engine, written from how the scripts use it: not Unity's code.
// The host's calls: Engine.Start names the scenes by index and loads scene 0, Engine.Frame plays one
// frame of game time, Engine.Prefab takes an object out of the scene; Input's fields take its input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<Object> kept = new HashSet<Object>();
        internal static Dictionary<Object, float> doomed = new Dictionary<Object, float>();
        static Dictionary<IEnumerator, (MonoBehaviour owner, float at)> routines = new Dictionary<IEnumerator, (MonoBehaviour, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Action[] scenes;
        internal static int sceneToLoad;

        public static void Start(params Action[] sceneBuilders)
        {
            objects.Clear();
            kept.Clear();
            doomed.Clear();
            routines.Clear();
            AudioSource.played.Clear();
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
            Input.mouseButtons = new bool[3];
            scenes = sceneBuilders;
            sceneToLoad = 0;
        }

        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            return prefab;
        }

        public static void Frame(float deltaTime)
        {
            if (sceneToLoad >= 0)
            {
                foreach (var o in objects.Where(o => !kept.Contains(o)).ToArray())
                {
                    Remove(o);
                }
                int count = objects.Count;
                scenes[sceneToLoad]();
                sceneToLoad = -1;
                foreach (var o in objects.Skip(count).ToArray())
                {
                    Send(o, "Awake");
                }
            }
            Time.time += deltaTime;
            Input.NextFrame();
            // Coroutines resume here, before Start and Update, unlike Unity, which resumes them
            // after every Update has run.
            foreach (var (routine, (owner, at)) in routines.ToArray())
            {
                if (owner == null) routines.Remove(routine);
                else if (Time.time >= at) Run(owner, routine);
            }
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours)
            {
                b.Call("Update");
            }
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // Velocity moves each body once per frame by the frame's time, unlike Unity's
                // physics, which steps at a fixed interval.
                body.transform.position += (Vector3)body.velocity * deltaTime;
            }
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Every pair of circles is tested, with z counted in the distance and no
                    // trigger flag or Rigidbody2D required, and no exit message is ever sent;
                    // Unity's 2D physics ignores z, needs a Rigidbody2D on one side and sends
                    // OnTriggerExit2D.
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
            foreach (var (o, at) in doomed.ToArray())
            {
                if (Time.time >= at) Remove(o);
            }
        }

        internal static void Send(GameObject o, string method, params object[] args)
        {
            foreach (var b in o.GetComponents<MonoBehaviour>()) b.Call(method, args);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines[routine] = (owner, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0));
            else routines.Remove(routine);
        }

        static void Remove(Object o)
        {
            doomed.Remove(o);
            kept.Remove(o);
            o.destroyed = true;
            // A destroyed object's children stay in the scene and a destroyed component stays in
            // its object's list, with no OnDestroy call, unlike Unity, which destroys children
            // with their parent, detaches the component and calls OnDestroy.
            if (o is GameObject g)
            {
                objects.Remove(g);
                foreach (var c in g.GetComponents<Component>()) c.destroyed = true;
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Removed at the end of the frame, or t seconds of game time later.
        public static void Destroy(Object obj, float t = 0) => Engine.doomed[obj] = Time.time + t;

        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add(target);

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Children of the original are not copied, unlike Unity, which copies the whole
            // hierarchy; the clone's components are shallow copies.
            foreach (var c in original.GetComponents<Component>().Where(c => c is not Transform))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Engine.Send(copy, "Awake");
            return copy;
        }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (var type in components) AddComponent(type);
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // A RectTransform takes the place of the Transform.
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform && components.Count > 0) components[0] = c;
            else components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Setting a parent adds the child without taking it from its old parent's
                // children, and null throws here, whereas Unity accepts null to detach.
                parentTransform = value;
                value.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs to the first yield now, then each time what it yields has passed.
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool[] mouseButtons = new bool[3];
        static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

        // The key goes down in the next frame.
        public static void PressKey(string name) => pressed.Add(name);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        // A hit for every collider the ray from origin crosses.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            Vector3 start = origin, heading = direction;
            heading.Normalize();
            return Object.FindObjectsOfType<Collider2D>().Where(c =>
            {
                var offset = c.transform.position - start;
                float along = MathF.Max(0, offset.x * heading.x + offset.y * heading.y);
                return (offset - heading * along).magnitude <= c.radius;
            }).Select(c => new RaycastHit2D { transform = c.transform }).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
