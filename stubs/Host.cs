// A plain stand-in for the Unity engine: the engine loop (Start, FixedUpdate with a simple physics step,
// Update, coroutines, end-of-frame Destroy) and the few host-side members that the start (example/) and the
// tests use to play Unity's part. No renderer, no real physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait = -1; // seconds left of a WaitForSeconds; -1 waits one frame
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<Rigidbody2D, HashSet<Collider2D>> touching = new Dictionary<Rigidbody2D, HashSet<Collider2D>>();

        /// <summary>The running scene's objects; a new list each time a scene is loaded.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        internal static void LoadScene(int buildIndex)
        {
            // The old scene is dropped and the new one built at the moment of the call, unlike
            // Unity, where LoadScene takes effect on the next frame.
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            destroyQueue = new List<Object>();
            touching.Clear();
            scenes[buildIndex]();
        }

        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        /// <summary>Sets the input that holds until it is set again; pressed keys count as down for the next frame only.</summary>
        public static void SetInput(int touchCount, KeyCode[] held, KeyCode[] pressed)
        {
            Input.touches = touchCount;
            Input.held = new HashSet<KeyCode>(held.Concat(pressed));
            Input.down = new HashSet<KeyCode>(pressed);
        }

        public static void MouseEnter(GameObject target) => Broadcast(target, "OnMouseEnter");
        public static void PointerDown(GameObject target) => target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
        public static void PointerUp(GameObject target) => target.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());

        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.Values;

        /// <summary>One frame of 1/60 s.</summary>
        public static void Frame()
        {
            var waiting = coroutines.ToArray();
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in Behaviours())
                {
                    if (b.started || !Live(b)) continue;
                    Awake(b);
                    b.started = any = true;
                    Send(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here, unlike Unity, where the fixed
                // timestep can call it zero or several times in one frame.
                foreach (var b in Behaviours()) if (Live(b)) Send(b, "FixedUpdate");
                PhysicsStep();
            }
            foreach (var b in Behaviours()) if (b.started && Live(b)) Send(b, "Update");
            foreach (var c in waiting)
            {
                if (c.owner.gameObject.destroyed || !coroutines.Contains(c)) continue;
                if (c.wait >= 0 && (c.wait -= Time.deltaTime) > 1e-4f) continue;
                coroutines.Remove(c);
                Step(c);
            }
            foreach (var o in destroyQueue)
            {
                if (o is GameObject g) foreach (var gone in objects.Where(x => IsUnder(x, g)).ToArray()) { gone.destroyed = true; objects.Remove(gone); }
                else if (o is Component c) c.gameObject.components.Remove(c);
            }
            destroyQueue.Clear();
            Input.down.Clear();
        }

        private static bool Live(MonoBehaviour b) => b.gameObject.activeInHierarchy && !b.gameObject.destroyed;

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e, c.owner, "coroutine"); return; }
            if (!more) return;
            c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : -1;
            coroutines.Add(c);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void Send(Component b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            // As in Unity, an exception in a script is reported and the frame goes on.
            try { method.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException, b, message); }
        }

        private static void Report(Exception e, Component b, string where) =>
            Console.Error.WriteLine($"{e.GetType().Name} in {b.GetType().Name}.{where}: {e.Message}");

        private static void Broadcast(GameObject target, string message, params object[] args)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, args);
        }

        private static bool IsUnder(GameObject o, GameObject root) =>
            o == root || (o.transform.parent != null && IsUnder(o.transform.parent.gameObject, root));

        private static MonoBehaviour[] Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        internal static IEnumerable<Collider2D> Colliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToArray();

        /// <summary>Gravity, landing on top of a solid collider, and trigger enter.</summary>
        private static void PhysicsStep()
        {
            float dt = Time.deltaTime;
            foreach (var rb in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToArray())
            {
                rb.velocity.y -= 9.81f * rb.gravityScale * dt;
                var box = rb.GetComponent<Collider2D>();
                float bottomBefore = box == null ? 0 : box.bounds.MinY;
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
                if (box == null) continue;
                var others = Colliders().Where(c => c.gameObject != rb.gameObject && box.bounds.Overlaps(c.bounds)).ToArray();
                // Only a falling body landing on top of a solid is resolved; sideways and upward
                // overlaps with solids are left as they are, unlike Unity's physics.
                foreach (var solid in others.Where(c => !c.isTrigger))
                {
                    if (rb.velocity.y >= 0 || bottomBefore < solid.bounds.MaxY - 1e-4f) continue;
                    rb.transform.position = rb.transform.position + new Vector3(0, solid.bounds.MaxY - box.bounds.MinY, 0);
                    rb.velocity.y = 0;
                }
                var now = new HashSet<Collider2D>(others.Where(c => c.isTrigger));
                touching.TryGetValue(rb, out var before);
                touching[rb] = now;
                foreach (var trigger in now.Where(t => before == null || !before.Contains(t)))
                {
                    // Only OnTriggerEnter2D is sent. Unlike Unity, there is no OnTriggerExit2D,
                    // OnTriggerStay2D or OnCollisionEnter2D.
                    Broadcast(rb.gameObject, "OnTriggerEnter2D", trigger);
                    Broadcast(trigger.gameObject, "OnTriggerEnter2D", box);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The running scene's objects go and the scene registered under that index is built.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
    }
}
