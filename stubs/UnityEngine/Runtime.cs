// Stand-in for the Unity engine (a whole engine is not rebuilt): application, time, input, prefs, physics queries,
// coroutine waits and the bridge to Java classes, with just the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed values here, where Unity reports the real screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Every frame counts as a sixtieth of a second times timeScale; e.g. with timeScale 0.5
        /// each frame gives 1/120. Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed repeats the same sequence on every run, while Unity seeds its generator
        /// differently each run.
        /// </summary>
        internal static System.Random generator = new System.Random(0);

        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * (generator.Next(0, (1 << 24) + 1) / (float)(1 << 24));
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Vector3 rotationRateUnbiased;
    }

    public static class Input
    {
        internal static bool mouseHeld, mouseDown;
        public static Touch[] touches { get; internal set; } = Array.Empty<Touch>();
        public static Vector3 mousePosition { get; internal set; }
        public static Gyroscope gyro { get; } = new Gyroscope();

        /// <summary>
        /// Only "mouse 0" is known here; every other key name reads as not held.
        /// </summary>
        public static bool GetKey(string name) => name == "mouse 0" && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        /// <summary>Writes the prefs to the host's file, a line each: key, i or s for the type, value.</summary>
        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.log(message?.ToString());

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Physics
    {
        /// <summary>The nearest hit within the distance among active colliders on the mask's layers.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~(1 << 2))
        {
            hitInfo = default;
            foreach (Collider c in Engine.Active<Collider>())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.Hit(ray, out float d, out Vector3 normal) && d <= maxDistance)
                {
                    maxDistance = d;
                    hitInfo = new RaycastHit { transform = c.transform, point = ray.origin + ray.direction * d, normal = normal, distance = d };
                }
            return hitInfo.transform is not null;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>Reaches a stand-in class by the Java class's full name: its static fields and its methods by name.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal Type type;
        internal object instance;

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { type = value.GetType(), instance = value } : (T)value;
        }

        public void Call(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(instance, args);

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("no Java class " + className);
        }
    }
}
