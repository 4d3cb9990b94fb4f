// A plain stand-in for the Unity engine, written from the scripts' calls: just the members that src/ calls.
// The engine loop and the host-side surface are in Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.active = original.active;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            // Only the original's own components are copied, not its children, unlike Unity. The
            // copy is shallow, so fields that point at the original's objects still point there,
            // where Unity would point them at the copy's objects.
            foreach (var c in original.components.Skip(1))
                copy.Add(c.CloneFor(copy));
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T { gameObject = this });

        internal Component Add(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) Host.Awake(b);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour b) b.awoken = b.started = false;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(System.Collections.IEnumerator routine) => Host.Step(new Host.Coroutine { owner = this, routine = routine });
        public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);

        /// <summary>
        /// Runs as a coroutine, so StopAllCoroutines also stops it, unlike Unity, where only
        /// CancelInvoke does.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

        private System.Collections.IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Host.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class Transform : Component
    {
        private Vector3 local;
        private Transform parentTransform;
        /// <summary>
        /// Scale is stored but never applied: a parent's scale does not affect its children's
        /// positions or colliders, unlike Unity.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set { var world = position; parentTransform = value; position = world; }
        }

        public void Translate(Vector3 translation) => position = position + translation;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator /(Vector2 v, float f) => new Vector2(v.x / f, v.y / f);
        public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 1, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color cyan => new Color(0, 1, 1);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
        public static float Range(float a, float b) => a + (float)source.NextDouble() * (b - a);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        internal static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(file))
                        foreach (var line in File.ReadAllLines(file))
                        {
                            int at = line.IndexOf('=');
                            if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => values = new Dictionary<string, int>();
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/60 s times timeScale, unlike Unity's measured frame time; at timeScale 1 each
        /// frame advances 0.0167 s.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode { Space, Mouse0 }

    public static class Input
    {
        internal static int touches;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static int touchCount => touches;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        internal float MinX => center.x - size.x / 2;
        internal float MaxX => center.x + size.x / 2;
        internal float MinY => center.y - size.y / 2;
        internal float MaxY => center.y + size.y / 2;
        internal bool Overlaps(Bounds o) => MinX < o.MaxX && o.MinX < MaxX && MinY < o.MaxY && o.MinY < MaxY;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The bounds ignore the transform's scale and any offset, unlike Unity.
        /// </summary>
        public override Bounds bounds => new Bounds { center = transform.position, size = size };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The angle is ignored, and the first matching collider in scene order is returned rather
        /// than the nearest one along the cast, unlike Unity.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 end = new Vector2(origin.x + direction.x * distance, origin.y + direction.y * distance);
            var swept = new Bounds
            {
                center = new Vector3((origin.x + end.x) / 2, (origin.y + end.y) / 2, 0),
                size = new Vector3(size.x + Math.Abs(end.x - origin.x), size.y + Math.Abs(end.y - origin.y), 0)
            };
            return new RaycastHit2D
            {
                collider = Host.Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && swept.Overlaps(c.bounds))
            };
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float angularVelocity;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object { }

    public class Camera : Component
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // A fixed mapping of 10 world units to the screen height, instead of Unity's camera
            // settings: 192 pixels per unit, so a point one unit right of the camera lands at x =
            // 540 + 192 = 732.
            float pixelsPerUnit = Screen.height / 10f;
            Vector3 offset = position - transform.position;
            return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, offset.z);
        }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public struct LayerMask
    {
        private int mask;
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
