// A plain stand-in for the Unity engine, not the engine: only the members that src/ and example/
// call, enough for the scripts to run. Scene objects, frames, input, axis-aligned boxes for
// colliders, and a MovePosition that carries what it touches; no other physics, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public enum KeyCode { A, D, S, W, R, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    public class GameObject
    {
        // The objects of the current scene.
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// A tag that no object carries gives null here, unlike Unity, which throws when the tag is
        /// not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A component without the named method is passed over silently, unlike Unity's default,
        /// which logs an error when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList())
                Call(component, methodName, value);
        }

        internal static void Call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Component
    {
        public GameObject gameObject;
        internal bool started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        // Running coroutines, each with the time at which it resumes.
        internal static List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();

        internal bool Contains(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(Collider2D other) =>
            Math.Abs(other.transform.position.x - transform.position.x) < (size.x + other.size.x) / 2
            && Math.Abs(other.transform.position.y - transform.position.y) < (size.y + other.size.y) / 2;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // Moves at once, and carries by the same step every other body that the moved collider
        // then overlaps: this stands in for the engine's contact push.
        public void MovePosition(Vector2 position)
        {
            Vector3 step = new Vector3(position.x - transform.position.x, position.y - transform.position.y);
            transform.position += step;
            Collider2D own = GetComponent<Collider2D>();
            if (own == null)
                return;
            foreach (Collider2D other in Physics2D.Colliders())
                if (other != own && !other.isTrigger && other.attachedRigidbody != null && own.Overlaps(other))
                    other.transform.position += step;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The first object with a Camera component is taken, whatever its tag, unlike Unity, which
        /// returns the camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        // The stand-in's screen is the world plane.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Physics2D
    {
        internal static List<Collider2D> Colliders() => GameObject.scene.SelectMany(g => g.components.OfType<Collider2D>()).ToList();
        public static Collider2D OverlapPoint(Vector2 point) => Colliders().FirstOrDefault(c => c.Contains(point));
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static bool mouseHeld;
        public static Vector3 mousePosition;

        // Sets what is held from the next frame on: keys, mouse button 0 and the mouse position.
        public static void Set(IEnumerable<KeyCode> keys, bool mouseButton, Vector3 position)
        {
            held = new HashSet<KeyCode>(keys);
            mouseHeld = mouseButton;
            mousePosition = position;
        }

        internal static void EndFrame() => heldBefore = new HashSet<KeyCode>(held);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        internal static int frameCount;
        // The clock: one fixed step a frame, counted rather than summed so that it does not drift.
        public static float time => frameCount * fixedDeltaTime;
    }

    public static class Application
    {
        // Quit does not end the process: the example ends its run on this event.
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The builder of each build index's scene, registered by the example.
        public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static int activeBuildIndex = -1;
        static int pending = -1;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        // Drops the scene's objects and coroutines and builds the scene of that index now.
        public static void Build(int buildIndex)
        {
            pending = -1;
            GameObject.scene.Clear();
            MonoBehaviour.routines.Clear();
            activeBuildIndex = buildIndex;
            builders[buildIndex]();
        }

        // One frame, with one fixed step.
        public static void RunFrame()
        {
            foreach (Component component in GameObject.scene.SelectMany(g => g.components).ToList())
                if (!component.started) {
                    component.started = true;
                    GameObject.Call(component, "Start", null);
                }
            foreach (GameObject g in GameObject.scene.ToList())
                g.SendMessage("Update");
            foreach (KeyValuePair<IEnumerator, float> routine in MonoBehaviour.routines.ToList())
                if (Time.time >= routine.Value) {
                    MonoBehaviour.routines.Remove(routine);
                    MonoBehaviour.Resume(routine.Key);
                }
            // FixedUpdate runs once a frame, after Update and the coroutines, unlike Unity, which
            // runs it before Update and as many times as there are whole fixed steps elapsed.
            foreach (GameObject g in GameObject.scene.ToList())
                g.SendMessage("FixedUpdate");
            List<Collider2D> colliders = Physics2D.Colliders();
            // Only the trigger's own object gets the message, for every overlapping collider, with
            // or without a Rigidbody2D; Unity sends it to both objects and only when one of them
            // has a Rigidbody2D.
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider2D other in colliders)
                    if (other != trigger && trigger.Overlaps(other))
                        trigger.gameObject.SendMessage("OnTriggerStay2D", other);
            Time.frameCount++;
            Input.EndFrame();
            if (pending >= 0)
                Build(pending);
        }
    }
}
