// Stand-in for the game engine's UnityEngine namespace: the members the scripts in src/ call, and the
// few the host (example/) needs, marked "Host". No physics simulation, no drawing, no sound output:
// Engine.Frame runs the scripts' messages, box contacts and coroutines of one 0.02 s frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0, 1);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public static implicit operator Color32(Color c) =>
            new Color32 { r = Byte(c.r), g = Byte(c.g), b = Byte(c.b), a = Byte(c.a) };

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

        static byte Byte(float channel) => (byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>From min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
    }

    public class Object
    {
        public string name;

        /// <summary>A copy of the object with copies of its components and children.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name, where Unity appends "(Clone)".
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components.Skip(1))
            {
                Component copied = component.Copy();
                // Each component is a shallow field copy, so a reference to an object inside the
                // original still points there, where Unity points it at the copy's matching
                // object.
                copied.gameObject = copy;
                copy.components.Add(copied);
            }
            foreach (Transform child in original.transform.children)
            {
                Instantiate(child.gameObject).transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>Host: the components of type T on the active objects of the loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        bool active = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Host: a new object joins the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes: OnEnable and OnDisable are never sent, and Awake waits for
            // the next Engine.Frame, where Unity calls them at once.
            active = value;
        }

        /// <summary>Host.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag string is accepted here; Unity throws for a tag not defined in the project.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            // A routine started from Update that yields null is resumed again at the end of this
            // same frame, since its resume time is the current time, where Unity waits for the
            // next frame; no Coroutine is returned.
            Engine.Resume(routine);
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;

        /// <summary>World position; a child keeps its offset from its parent.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Host: the world position stays.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
            position = world;
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Copy()
        {
            var copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Sprite : Object
    {
        /// <summary>Host: a blank placeholder.</summary>
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, where Unity's turns false when a non-looping clip
            // ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Data only: the host moves the ball where physics would put it.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        public void Sleep()
        {
        }
    }

    /// <summary>A box of size centred on its object.</summary>
    public class Collider2D : Component
    {
        /// <summary>
        /// Unity's Collider2D is abstract and has no size; here it acts as an axis-aligned box
        /// collider.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        /// <summary>Host.</summary>
        public bool isTrigger;

        internal Vector2 min => new Vector2(transform.position.x - size.x / 2, transform.position.y - size.y / 2);
        internal Vector2 max => new Vector2(transform.position.x + size.x / 2, transform.position.y + size.y / 2);

        /// <summary>Overlapping or touching, with 0.01 slack.</summary>
        internal bool Touches(Collider2D other)
        {
            return min.x <= other.max.x + 0.01f && other.min.x <= max.x + 0.01f
                && min.y <= other.max.y + 0.01f && other.min.y <= max.y + 0.01f;
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest active collider on a layer in the mask that the segment reaches, skipping a
        /// collider that holds the origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D collider in Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector2 min = collider.min;
                Vector2 max = collider.max;
                // A collider holding the origin is skipped, which Unity does only with Queries
                // Start In Colliders turned off, and that setting is on by default.
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y)
                {
                    continue;
                }
                float enter = 0;
                float exit = distance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit)
                    && Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit)
                    && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        /// <summary>Narrows the part of the ray, from enter to exit, that lies between low and high on one axis.</summary>
        static bool Slab(float origin, float direction, float low, float high, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return origin >= low && origin <= high;
            }
            float t1 = (low - origin) / direction;
            float t2 = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return true;
        }
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
        }

        /// <summary>Host: a new name takes the next layer number.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name not among the project's layers; here a new name is
            // added, so the first one asked for gets layer 1.
            if (!layers.Contains(layerName))
            {
                layers.Add(layerName);
            }
            return layers.IndexOf(layerName);
        }
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        /// <summary>In screen pixels.</summary>
        public Vector2 position;
    }

    /// <summary>A key or a touch set by the host lasts one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        /// <summary>Host.</summary>
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>Host.</summary>
        public static void AddTouch(Touch touch)
        {
            touches.Add(touch);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>"right", "up" or "down": that arrow key.</summary>
        public static bool GetKeyDown(string keyName)
        {
            return GetKeyDown(Enum.Parse<KeyCode>(keyName + "Arrow", true));
        }

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void Clear()
        {
            keys.Clear();
            touches.Clear();
        }
    }

    public static class Time
    {
        internal static int frameCount;
        public static float deltaTime => 0.02f;
        public static float time => frameCount * deltaTime;
    }

    /// <summary>Kept for the process, across scene loads.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        /// <summary>Host, for tests.</summary>
        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        /// <summary>Prints the link the device would hand on.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Host: the loaded scene's objects and the frame loop. Messages are called by name on enabled
    /// scripts of active objects.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, float until)> coroutines = new List<(IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// One frame of 0.02 s: Awake once when an object first becomes active, Start once before a
        /// script's first update, FixedUpdate, the contact check, Update, then coroutines.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            // A script whose enabled is false gets no Awake until it is enabled, while Unity calls
            // Awake for a disabled script on an active object.
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts())
            {
                // FixedUpdate runs once per frame here; Unity runs it zero or more times per frame
                // to keep its fixed step.
                Call(script, "FixedUpdate");
            }
            CheckContacts();
            foreach (MonoBehaviour script in Scripts())
            {
                Call(script, "Update");
            }
            foreach (var (routine, until) in coroutines.ToList().Where(c => Time.time >= c.until))
            {
                coroutines.Remove((routine, until));
                Resume(routine);
            }
            Input.Clear();
        }

        internal static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            contacts.Clear();
        }

        /// <summary>Runs the coroutine to its next yield.</summary>
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal static List<Collider2D> Colliders()
        {
            return objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
        }

        static void Call(MonoBehaviour script, string message, params object[] args)
        {
            if (script.enabled && script.gameObject.activeInHierarchy)
            {
                // A message method must take exactly the arguments sent, where Unity also calls
                // one declared without them; an IEnumerator Start is only created, never run,
                // where Unity runs it as a coroutine.
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }

        static void Send(GameObject target, string message, object argument)
        {
            // Call skips disabled scripts, whereas Unity sends collision messages to disabled
            // scripts too.
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(script, message, argument);
            }
        }

        /// <summary>
        /// Pairs that part get OnCollisionExit2D first, as they parted before the new pairs met; a new
        /// pair gets OnTriggerEnter2D when one is a trigger, else OnCollisionEnter2D, on both objects.
        /// </summary>
        static void CheckContacts()
        {
            List<Collider2D> colliders = Colliders();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Touches(colliders[j]))
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Trigger pairs that part get nothing, so OnTriggerExit2D is never sent, nor is any
            // Stay message.
            foreach (var (a, b) in contacts.Except(touching).Where(p => !p.Item1.isTrigger && !p.Item2.isTrigger))
            {
                Send(a.gameObject, "OnCollisionExit2D", new Collision2D(b.gameObject));
                Send(b.gameObject, "OnCollisionExit2D", new Collision2D(a.gameObject));
            }
            foreach (var (a, b) in touching.Except(contacts).ToList())
            {
                // Any two touching colliders get messages, even two that never move; Unity sends
                // them only when a Rigidbody2D takes part.
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            contacts = touching;
        }
    }
}
