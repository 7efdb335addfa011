// Stand-in for Unity's value types, services and plain components: vectors, Random, Time, Debug,
// PlayerPrefs (kept in a file), Application, Handheld, audio that logs what plays, colliders,
// renderers, particles, the camera and the inspector attributes. Nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Unlike Unity's Vector3.Lerp, t is not clamped to 0..1 here, so t = 2 goes past b.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        /// <summary>
        /// This also skips Unity's clamp of t to 0..1.
        /// </summary>
        public static Color Lerp(Color p, Color q, float t)
        {
            return new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
                while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
                return v;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Ints kept in a file of key=value lines: the file the PLAYERPREFS variable names, else playerprefs.txt.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are stored, whereas Unity's PlayerPrefs also keeps floats and strings.
        /// </summary>
        static Dictionary<string, int> values;

        static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int cut = line.LastIndexOf('=');
                        if (cut > 0) values[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1), CultureInfo.InvariantCulture);
                    }
                return values;
            }
        }

        internal static void Unload() { values = null; }
        internal static IEnumerable<KeyValuePair<string, int>> All() { return new SortedDictionary<string, int>(Values, StringComparer.Ordinal); }

        public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in All()) lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets Engine.quitRequested, which ends the host's input loop; in Unity the player
        /// closes.
        /// </summary>
        public static void Quit() { Debug.Log("Application: quit"); Engine.quitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("Application: open URL " + url); }
        /// <summary>
        /// Only logs: unlike Unity, no scene is loaded and the current objects stay.
        /// </summary>
        public static void LoadLevel(string name) { Debug.Log("Application: load level " + name); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Handheld: vibrate"); }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Stays true until Stop is called, whereas in Unity it turns false once the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Log("plays", clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { Log("plays one shot", oneShot); }

        void Log(string what, AudioClip played)
        {
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "Audio: {0} {1} {2} at volume {3}", name, what, played == null ? "nothing" : played.name, volume));
        }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }
    public class Camera : Behaviour { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The namespace the scripts import; they load scenes through Application.LoadLevel.</summary>
    public static class SceneManager { }
}
