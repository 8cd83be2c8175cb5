// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, plus the
// few that a host (the example or a test) uses to play the engine's part. It keeps the objects of one
// scene and sends them Unity's messages; no physics, rendering or sound is simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = !(a is null) && !a.destroyed, bAlive = !(b is null) && !b.destroyed;
            return aAlive || bAlive ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction takes effect at once here, sending OnDisable and OnDestroy on the spot;
        /// Unity defers Destroy until after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.SetActive(false);
                foreach (var c in go.components.ToArray()) Destroy(c);
                GameObject.scene.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c.gameObject.activeInHierarchy) GameObject.Send(c, "OnDisable");
                if (c.awoken) GameObject.Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in GameObject.scene)
                foreach (var c in go.components)
                    if (go.activeInHierarchy && type.IsInstanceOfType(c)) return c;
            return null;
        }

        // Copies the object and its components; the copies' references to the original or its own
        // components point at the copy's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = false };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.up = original.transform.up;
            var map = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
            foreach (var c in original.components)
            {
                if (c is Transform) continue;
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var clone in copy.components)
                for (var t = clone.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (f.GetValue(clone) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(clone, mapped);
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            foreach (var type in components) AddComponent(type);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        // Sends Awake (first time only), OnEnable and Start (first time only) on activation, OnDisable on deactivation.
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (var c in components.ToArray())
                if (value) Wake(c);
                else Send(c, "OnDisable");
            // Start is sent during SetActive here; Unity sends it just before the component's
            // first Update, not on activation.
            foreach (var c in components.ToArray()) Begin(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Wake(c);
            Begin(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

        /// <summary>
        /// A message that no component defines is silently ignored here; Unity's SendMessage, which
        /// requires a receiver by default, logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray()) Send(c, methodName, value);
        }

        void Wake(Component c)
        {
            if (!activeInHierarchy || c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (activeInHierarchy && !c.destroyed) Send(c, "OnEnable");
        }

        void Begin(Component c)
        {
            if (!activeInHierarchy || c.destroyed || c.started) return;
            c.started = true;
            Send(c, "Start");
        }

        // Calls the most derived method of that name, private ones included.
        internal static void Send(Component c, string methodName, object value = null)
        {
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                var method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                var args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the coroutine through at once: WaitForSeconds is not timed here.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
                if (routine.Current is IEnumerator inner) StartCoroutine(inner);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: moving a parent does not move its children here, unlike Unity's world
        /// position.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Stored as given and not normalised; in Unity, up is derived from the rotation and is
        /// always unit length.
        /// </summary>
        public Vector3 up = new Vector3(0, 1, 0);
        public Transform parent { get; set; }
        public void SetParent(Transform parent) => this.parent = parent;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public bool simulated = true;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;

        public Collision2D(GameObject gameObject, Vector2 normal)
        {
            this.gameObject = gameObject;
            contacts = new[] { new ContactPoint2D { normal = normal } };
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 Reflect(Vector2 direction, Vector2 normal) => direction - normal * (2 * (direction.x * normal.x + direction.y * normal.y));
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// All components are zero here, whereas Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        // Host side: the clips played, in order, since nothing is heard here.
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// A fixed portrait screen size; in Unity these come from the real screen or render target.
        /// </summary>
        public int pixelWidth = 1080, pixelHeight = 1920;

        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.scene)
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        // Orthographic: the screen's centre is the camera's position, its height 2 * orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            var at = transform.position;
            return new Vector3(at.x + (position.x - pixelWidth / 2f) * unit, at.y + (position.y - pixelHeight / 2f) * unit, at.z + position.z);
        }
    }

    public static class Input
    {
        // Host side: set for each frame, as a touch screen would.
        public static bool buttonDown, buttonUp;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// max is never returned here, whereas Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process; Unity's PlayerPrefs persist them to disk
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static string persistentDataPath =>
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp")).FullName;

        // Destroys every object, then sends OnApplicationQuit to every component: clears the scene.
        public static void Quit()
        {
            var components = new List<Component>();
            while (GameObject.scene.Count > 0)
            {
                components.AddRange(GameObject.scene[0].components);
                Object.Destroy(GameObject.scene[0]);
            }
            foreach (var c in components) GameObject.Send(c, "OnApplicationQuit");
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }
}

namespace UnityEngine.SceneManagement
{
    // Named by MobileInput's usings; none of its members are called.
    public static class SceneManager { }
}
