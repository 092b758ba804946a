// A plain stand-in for the Unity engine, which cannot be had here; it is no part of the game.
// It holds the members the game's scripts call, the frame loop a host drives (Engine) and a very
// small physics step. Screen and world share one space: the screen is |x| <= 3, |y| <= 5.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public record struct Vector2(float x, float y) {
        public static Vector2 right => new(1, 0);
        public static Vector2 up => new(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z) {
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Quaternion {
        public static Quaternion identity;
    }

    public record struct Color(float r, float g, float b, float a) {
        public static Color Lerp(Color a, Color b, float t) =>
            new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public static class Mathf {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Random {
        static System.Random rng = new();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) { }
    }

    public enum KeyCode { A, Escape, Menu }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input {
        public static List<Touch> touches = new();
        public static HashSet<KeyCode> keys = new();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int i) => touches[i];
        public static bool GetKeyDown(KeyCode k) => keys.Contains(k);
    }

    public static class Time {
        public static float time, deltaTime, timeScale = 1;
    }

    public class WaitForSeconds {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerPrefs {
        static Dictionary<string, int> ints = new();
        /// <summary>
        /// Values live only in memory and end with the process, unlike Unity, which keeps
        /// PlayerPrefs across runs.
        /// </summary>
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application {
        public static bool quit;
        internal static string next;
        public static void LoadLevel(string name) => next = name;
        /// <summary>
        /// Only sets a flag that the host's loop checks, unlike Unity, where Quit closes the
        /// player.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public class Object {
        public string name;

        /// <summary>
        /// Copies each component shallowly, its awoken and started flags included, and copies no
        /// children, unlike Unity, which clones the whole hierarchy and calls Awake on the new
        /// components during the call.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var o = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            o.transform.position = position;
            foreach (var c in original.components) {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = o;
                o.components.Add(copy);
            }
            return o;
        }

        /// <summary>
        /// Destroying anything but a GameObject throws here because of the cast, unlike Unity,
        /// which can also remove a single component.
        /// </summary>
        public static void Destroy(Object o) => Engine.doomed.Add((GameObject)o);
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public Transform transform;
        public List<Component> components = new();

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// GetComponent&lt;Transform&gt;() gives null in this stub, since the transform is kept
        /// outside the component list, unlike Unity, which returns it.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// A method that no script on the object has is silently skipped, unlike Unity's default
        /// SendMessage, which logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string method) => Engine.Send(gameObject, method, null);
    }

    public class Transform : Component {
        Vector3 local;
        public Transform parent;

        public Vector3 position {
            // Adds only the parent's position and ignores rotation and scale, unlike Unity's
            // Transform.
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        public void Translate(Vector3 by) => position += by;
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
        /// <summary>
        /// A routine that yields anything but WaitForSeconds, such as null, comes due at once and
        /// can resume in the same frame, unlike Unity, which waits for the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public Color color = new(1, 1, 1, 1);
        public bool flipX;
    }

    public class Animator : Behaviour {
        public string trigger;
        public Dictionary<string, int> integers = new();
        public void SetTrigger(string name) => trigger = name;
        public void SetInteger(string name, int value) => integers[name] = value;
    }

    // The speaker: a played sound is printed.
    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip, float volume) => Console.WriteLine("sound: " + clip.name);
    }

    public class GUIText : Behaviour {
        public string text = "";
    }

    // A unit square around its object; only a point on the screen can hit it.
    public class GUITexture : Behaviour {
        public bool HitTest(Vector3 p) {
            var c = transform.position;
            return Math.Abs(p.x) <= 3 && Math.Abs(p.y) <= 5 && Math.Abs(p.x - c.x) <= 0.5f && Math.Abs(p.y - c.y) <= 0.5f;
        }
    }

    public class Collider2D : Behaviour {
        public Vector2 size = new(1, 1);
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class Rigidbody2D : Component {
        public float gravityScale = 1;
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity += force * Engine.step;
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    public static class Physics2D {
        static HashSet<(object, object)> ignored = new();
        /// <summary>
        /// For both methods, passing false does nothing here, unlike Unity, where it lets the pair
        /// collide again.
        /// </summary>
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) => Ignore(a, b, ignore);
        public static void IgnoreLayerCollision(int a, int b, bool ignore) => Ignore(a, b, ignore);

        static void Ignore(object a, object b, bool ignore) {
            if (ignore) {
                ignored.Add((a, b));
                ignored.Add((b, a));
            }
        }

        internal static bool Ignored(Collider2D a, Collider2D b) =>
            a.gameObject == b.gameObject || ignored.Contains((a, b)) || ignored.Contains((a.gameObject.layer, b.gameObject.layer));
    }

    // The host's side of the engine: the loaded scene, the scenes it can load and one frame at a time.
    public static class Engine {
        public const float step = 0.02f;
        public static List<GameObject> objects = new();
        public static Dictionary<string, Action> scenes = new();
        public static string loaded;
        internal static List<GameObject> doomed = new();
        internal static List<(MonoBehaviour b, string method, float at)> invokes = new();
        static List<(MonoBehaviour b, IEnumerator routine, float at)> routines = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();
        static double clock;

        public static void Load(string name) {
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            Application.next = null;
            loaded = name;
            scenes[name]();
        }

        public static void Frame() {
            var all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in all.Where(b => !b.awoken)) {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in all.Where(b => b.enabled && !b.started)) {
                b.started = true;
                Call(b, "Start");
            }
            Time.deltaTime = step * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            if (Time.timeScale > 0) {
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            foreach (var r in routines.Where(r => r.at <= Time.time + 1e-4f).ToList()) {
                routines.Remove(r);
                if (objects.Contains(r.b.gameObject)) Run(r.b, r.routine);
            }
            foreach (var i in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList()) {
                invokes.Remove(i);
                if (objects.Contains(i.b.gameObject)) Call(i.b, i.method);
            }
            objects.RemoveAll(doomed.Contains);
            doomed.Clear();
            if (Application.next != null) Load(Application.next);
            Input.keys.Clear();
            Input.touches.Clear();
        }

        internal static void Run(MonoBehaviour b, IEnumerator routine) {
            if (routine.MoveNext()) routines.Add((b, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static void Send(GameObject o, string method, object arg) {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, method, arg);
        }

        static void Call(object o, string method, object arg = null) {
            var m = o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(o, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>()
            .Where(c => c is not Behaviour b || b.enabled).ToList();

        static void Each(string method) {
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started)) Call(b, method);
        }

        // Bodies fall and rest on colliders that have no body; colliders that begin to touch are told so.
        static void Physics() {
            var colliders = Live<Collider2D>();
            foreach (var body in Live<Rigidbody2D>()) {
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * step);
                var p = body.transform.position + body.velocity * step;
                var own = body.GetComponent<Collider2D>();
                foreach (var c in colliders) {
                    if (own != null && body.velocity.y < 0 && c.GetComponent<Rigidbody2D>() == null && !Physics2D.Ignored(own, c)
                        && Meet(own, p, c, c.transform.position)) {
                        p.y = c.transform.position.y + (own.size.y + c.size.y) / 2;
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
                }
                body.transform.position = p;
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders) {
                foreach (var b in colliders) {
                    if (!Physics2D.Ignored(a, b) && Meet(a, a.transform.position, b, b.transform.position) && now.Add((a, b)) && !touching.Contains((a, b))) {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    }
                }
            }
            touching = now;
        }

        static bool Meet(Collider2D a, Vector3 p, Collider2D b, Vector3 q) =>
            Math.Abs(p.x - q.x) <= (a.size.x + b.size.x) / 2 + 1e-3f && Math.Abs(p.y - q.y) <= (a.size.y + b.size.y) / 2 + 1e-3f;
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }
}
