// Stand-in for the Unity engine's value types, rendering, audio, physics, input, application,
// PlayerPrefs and WWW, with the members the game's scripts call and plain behaviour: no rendering,
// no sound, no network. Not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion Euler(Vector3 euler)
        {
            double r = Math.PI / 360;
            double cx = Math.Cos(euler.x * r), sx = Math.Sin(euler.x * r);
            double cy = Math.Cos(euler.y * r), sy = Math.Sin(euler.y * r);
            double cz = Math.Cos(euler.z * r), sz = Math.Sin(euler.z * r);
            return new Quaternion((float)(sx * cy * cz + cx * sy * sz), (float)(cx * sy * cz - sx * cy * sz),
                (float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static bool operator ==(Color c, Color d) { return c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a; }
        public static bool operator !=(Color c, Color d) { return !(c == d); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return "RGBA(" + r.ToString("0.000") + ", " + g.ToString("0.000") + ", " + b.ToString("0.000") + ", " + a.ToString("0.000") + ")"; }
    }

    public static class Mathf
    {
        public static float Round(float f) { return MathF.Round(f, MidpointRounding.ToEven); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored, so the sprite covers the whole texture. In Unity they
        /// choose the part of the texture the sprite shows and its origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, where Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public int positionCount;
        readonly Vector3[] positions = new Vector3[2];
        /// <summary>
        /// Positions go into a fixed array of two, whatever positionCount is, so an index of 2 or
        /// more throws. In Unity, positionCount sets how many points the line has.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    /// <summary>No sound is made: a looping source plays until stopped, any other sound lasts one
    /// second.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        float startedAt = float.NaN;
        public bool isPlaying { get { return Time.time >= startedAt && (loop || Time.time < startedAt + 1f); } }
        public void Play() { startedAt = Time.time; }
        public void PlayDelayed(float delay) { startedAt = Time.time + delay; }
        public void Stop() { startedAt = float.NaN; }
    }

    public class Collider : Behaviour
    {
        /// <summary>The box's width and height around the object's world position.</summary>
        public Vector2 size = new Vector2(1, 1);

        internal bool holds(Vector2 point)
        {
            Vector3 p = transform.position;
            return Math.Abs(point.x - p.x) <= size.x / 2 && Math.Abs(point.y - p.y) <= size.y / 2;
        }
    }

    public class BoxCollider : Collider { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit2D
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics2D
    {
        /// <summary>The topmost (lowest z, then latest made) enabled collider on an active object
        /// whose box holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider best = null;
            foreach (GameObject go in Engine.sceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                    if (c.enabled && c.holds(origin) && (best == null || c.transform.position.z <= best.transform.position.z)) best = c;
            }
            return new RaycastHit2D { collider = best };
        }

        public static RaycastHit2D GetRayIntersection(Ray ray) { return Raycast(ray.origin, Vector2.zero); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; }
        }
        /// <summary>
        /// The screen position is returned unchanged with z set to 0, unlike Unity, which converts
        /// it through the camera's projection. ScreenPointToRay below likewise starts its ray at
        /// the raw screen coordinates.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, 0); }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1)); }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Queue<Touch?> queuedTouches = new Queue<Touch?>();
        static Touch[] current = new Touch[0];

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        /// <summary>Host side: the key is down during the next frame.</summary>
        public static void press(KeyCode key) { pressed.Add(key); }

        /// <summary>Host side: one frame each, in order; null is a frame with no touch.</summary>
        public static void queueTouch(Touch? touch) { queuedTouches.Enqueue(touch); }

        internal static void beginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            Touch? t = queuedTouches.Count > 0 ? queuedTouches.Dequeue() : null;
            current = t.HasValue ? new[] { t.Value } : new Touch[0];
            if (t.HasValue && t.Value.phase == TouchPhase.Began)
            {
                RaycastHit2D hit = Physics2D.Raycast(t.Value.position, Vector2.zero);
                if (hit.collider) Engine.mouseDownTarget = hit.collider.gameObject;
            }
        }

        internal static void endFrame() { down.Clear(); }

        internal static void reset() { pressed.Clear(); down.Clear(); queuedTouches.Clear(); current = new Touch[0]; }
    }

    public static class Screen
    {
        /// <summary>
        /// These report 1920 by 1080 unless the host sets them. In Unity they are read-only and
        /// report the real screen or window size.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Application
    {
        static string persistentPath = Path.Combine(Path.GetTempPath(), "footballCardGame");

        /// <summary>Where the player's files are kept; a host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return persistentPath; }
            set { persistentPath = value; PlayerPrefs.reload(); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "StreamingAssets"); }
        }

        /// <summary>
        /// The address is only written to the console. In Unity, OpenURL opens it in the browser or
        /// the app that handles it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void reload() { values = null; }

        static Dictionary<string, JsonElement> all()
        {
            if (values == null)
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
            return values;
        }

        static void set(string key, object value)
        {
            all()[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return all().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return all().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value) { set(key, value); }
        public static void SetString(string key, string value) { set(key, value); }
        /// <summary>
        /// Save does nothing because every SetInt and SetString already writes the whole file.
        /// Unity keeps changes in memory and writes them on Save or when the application quits.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>No network here: every download completes at once with its error set.</summary>
    public class WWW : CustomYield
    {
        public string error { get; private set; }
        public Texture2D texture { get; private set; }

        public WWW(string url)
        {
            error = "no network: " + url;
        }

        internal override bool isDone { get { return true; } }
    }

    /// <summary>The Android bridge is not here; the scripts only hold a field of this type.</summary>
    public class AndroidJavaObject { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase copyFor(Dictionary<Object, Object> map);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }

        internal override UnityEventBase copyFor(Dictionary<Object, Object> map)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction call in calls) copy.calls.Add((UnityAction)Engine.remapDelegate(call, map));
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }

        internal override UnityEventBase copyFor(Dictionary<Object, Object> map)
        {
            UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
            foreach (UnityAction<T0> call in calls) copy.calls.Add((UnityAction<T0>)Engine.remapDelegate(call, map));
            return copy;
        }
    }
}
