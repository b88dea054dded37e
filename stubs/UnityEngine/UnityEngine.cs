// STAND-IN for the Unity engine, which can't run here: only the members this game calls, doing their
// work in plain C#. Engine.Step is the frame loop that the start program drives, one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    /// <summary>
    /// deltaTime is fixed at 1/60 s and time moves only in Engine.Step in this stub, unlike Unity,
    /// where both follow real frame times.
    /// </summary>
    public static class Time { public static float deltaTime = 1f / 60f, time; }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Abs(float f) => MathF.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Never returns max, since NextDouble stays below 1, unlike Unity's float Range, which
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0f, 1f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
    }

    /// <summary>
    /// identity is all zeros here, unlike Unity's (0, 0, 0, 1); Instantiate in this stub ignores
    /// rotation anyway.
    /// </summary>
    public struct Quaternion { public static Quaternion identity => default; }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
        public float xMin => x;
        public float xMax => x + width;
        public float yMin => y;
        public float yMax => y + height;
        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
        public bool Overlaps(Rect other) => other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
    }

    public struct Bounds { public Vector3 center, size; }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum KeyCode { A, D, F, W, Space, UpArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Alpha5, Keypad1, Keypad2, Keypad3, Keypad5 }
    public enum TouchPhase { Began }
    public struct Touch { public TouchPhase phase; }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.heldBefore.Contains(key);
        // A touch screen is a device this machine lacks: a frame whose line holds "Touch" begins one.
        public static int touchCount => Engine.touch ? 1 : 0;
        /// <summary>
        /// The index is ignored and the phase is always Began, unlike Unity, which returns the
        /// indexed touch with its real phase.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    // Unity's rule: a destroyed object compares equal to null.
    public class Object
    {
        public string name;
        internal virtual bool Gone => false;
        public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Only a GameObject can be destroyed here: a component fails the cast and throws, unlike
        /// Unity, which removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => ((GameObject)obj).destroyAt = Time.time + t;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            // Components are shallow member-wise clones, so their references to other objects
            // still point at the original's, and children are not copied, unlike Unity, which
            // copies the hierarchy and repoints references inside it.
            foreach (Component c in original.components.Skip(1))
                copy.Add(c.Clone());
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal float destroyAt = float.MaxValue;
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        internal override bool Gone => destroyed;
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Only this flag changes: no OnEnable or OnDisable is sent and child objects stay live,
        /// unlike Unity, where deactivating a parent deactivates its children.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Send(c, "Awake");
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.Gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)>();

        // Runs the coroutine to its first yield now, as Unity does; a plain yield waits a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            // A yielded IEnumerator waits one frame here, unlike Unity, which runs the nested
            // coroutine to its end; nothing is returned where Unity returns a Coroutine.
            if (routine.MoveNext())
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
        }

        public void StopAllCoroutines() => routines.Clear();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // Parent rotation and scale are ignored; Unity applies both.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    // One canvas at the origin, scale 1, every pivot centred: anchoredPosition is the position's x and y.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 p = position;
            float w = sizeDelta.x * localScale.x / 2f, h = sizeDelta.y * localScale.y / 2f;
            corners[0] = new Vector3(p.x - w, p.y - h, p.z);
            corners[1] = new Vector3(p.x - w, p.y + h, p.z);
            corners[2] = new Vector3(p.x + w, p.y + h, p.z);
            corners[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }

    public static class RectTransformUtility
    {
        // A screen-space overlay canvas: world and screen points are the same.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => worldPoint;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f, aspect = 16f / 9f;
        /// <summary>
        /// Takes the first live object with a Camera, unlike Unity, which needs the MainCamera tag.
        /// </summary>
        public static Camera main => Engine.Live().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
        internal Rect Box => new Rect(bounds.center - bounds.size / 2f, bounds.size);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        /// <summary>
        /// The transform's scale is ignored here; Unity's bounds include it.
        /// </summary>
        public override Bounds bounds => new Bounds { center = transform.position, size = size };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders(int layerMask) =>
            Engine.Live().SelectMany(g => g.components).OfType<Collider2D>()
                .Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders(layerMask).FirstOrDefault(c =>
            {
                Rect b = c.Box;
                float dx = Math.Max(Math.Max(b.xMin - point.x, point.x - b.xMax), 0f);
                float dy = Math.Max(Math.Max(b.yMin - point.y, point.y - b.yMax), 0f);
                return dx * dx + dy * dy <= radius * radius;
            });

        // The nearest box along a unit direction; a ray that starts inside a box hits it at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            RaycastHit2D hit = new RaycastHit2D { distance = distance };
            foreach (Collider2D c in Colliders(layerMask))
            {
                Rect b = c.Box;
                float near = 0f, far = distance;
                if (!Slab(origin.x, direction.x, b.xMin, b.xMax, ref near, ref far) ||
                    !Slab(origin.y, direction.y, b.yMin, b.yMax, ref near, ref far))
                    continue;
                if (hit.collider == null || near < hit.distance)
                    hit = new RaycastHit2D { collider = c, distance = near };
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0f)
                return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        // Gravity and velocity move each body; solid colliders push it out along the shallower axis
        // and stop it on that axis. A trigger that starts touching another collider tells both objects.
        internal static void Step()
        {
            List<Collider2D> all = Colliders(-1);
            foreach (Rigidbody2D body in Engine.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                Transform t = body.transform;
                body.velocity += new Vector2(0f, -9.81f * body.gravityScale * Time.deltaTime);
                t.position += (Vector3)(body.velocity * Time.deltaTime);
                Collider2D own = body.GetComponent<Collider2D>();
                if (own == null || own.isTrigger)
                    continue;
                foreach (Collider2D other in all.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                {
                    Rect a = own.Box, b = other.Box;
                    if (!a.Overlaps(b))
                        continue;
                    float dx = a.center.x < b.center.x ? b.xMin - a.xMax : b.xMax - a.xMin;
                    float dy = a.center.y < b.center.y ? b.yMin - a.yMax : b.yMax - a.yMin;
                    if (Math.Abs(dx) < Math.Abs(dy))
                    {
                        t.position += new Vector3(dx, 0f, 0f);
                        body.velocity.x = 0f;
                    }
                    else
                    {
                        t.position += new Vector3(0f, dy, 0f);
                        body.velocity.y = 0f;
                    }
                }
            }

            // Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D, OnTriggerExit2D and
            // collision messages.
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Box.Overlaps(b.Box) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.components.ForEach(c => Engine.Send(c, "OnTriggerEnter2D", b));
                        b.gameObject.components.ForEach(c => Engine.Send(c, "OnTriggerEnter2D", a));
                    }
                }
            touching = now;
        }
    }

    // The host's side of the stand-in: the open scene's objects and the frame loop.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = held;
        internal static bool touch;
        static int frame;

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeSelf && !g.destroyed).ToList();

        // Unity calls these methods by name, private ones too.
        internal static void Send(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        static void Each(Action<MonoBehaviour> act)
        {
            foreach (MonoBehaviour b in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                if (b.enabled && b.gameObject.activeSelf)
                    act(b);
        }

        // Closes the open scene and opens the named one, which its sceneLoaded handler builds.
        public static void Load(string scene)
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            SceneManager.Open(scene);
        }

        // One frame of 1/60 s with these keys held (KeyCode names; "Touch" begins a touch).
        public static void Step(string[] words)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(words.Select(w => Enum.TryParse(w, out KeyCode k) && Enum.IsDefined(k) ? k : (KeyCode?)null).OfType<KeyCode>());
            touch = words.Contains("Touch");
            Time.time = ++frame * Time.deltaTime;

            Each(b => { if (!b.started) { b.started = true; Send(b, "Start"); } });
            Physics2D.Step();
            Each(b => Send(b, "Update"));
            Each(b =>
            {
                foreach (var r in b.routines.ToList())
                    if (r.resumeAt <= Time.time + 1e-4f && b.routines.Remove(r))
                        b.StartCoroutine(r.routine);
            });
            Each(b => Send(b, "LateUpdate"));
            objects.RemoveAll(g => g.destroyed = g.destroyAt <= Time.time + 1e-4f);
            if (SceneManager.next != null)
                Load(SceneManager.next);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static Scene active;
        internal static string next;
        public static event Action<Scene> sceneLoaded;
        public static Scene GetActiveScene() => active;
        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string sceneName) => next = sceneName;

        internal static void Open(string sceneName)
        {
            next = null;
            active.name = sceneName;
            sceneLoaded?.Invoke(active);
        }
    }
}
