// Stands in for the Unity engine: time, log, input, screen, saved data, application paths and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps engine state in static values that a host drives: frames of fixed length, input flags
    /// stamped with the frame they happened in, a screen size, and integer saved data that is read
    /// lazily from a key=value text file and written back only by Save.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, whereas Unity measures the real time between
        /// frames.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public enum KeyCode { Return }
    public enum TouchPhase { Began }
    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static int pressFrame = -1;
        internal static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only the left button (0) can report a press here; Unity reports the other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressFrame == Time.frameCount;
        public static bool GetKeyDown(KeyCode key) => keyFrames.TryGetValue(key, out var f) && f == Time.frameCount;
        /// <summary>
        /// No touch ever exists here, unlike Unity, which reports the touches on the device.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, unlike Unity, where width and height are read-only.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
    }

    public static class Application
    {
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p != "" ? p : Path.Combine(Directory.GetCurrentDirectory(), "save");

        /// <summary>Rendering is not rebuilt: writes an empty placeholder file of that name.</summary>
        public static void CaptureScreenshot(string filename, int superSize = 0) => File.WriteAllBytes(filename, new byte[0]);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var i = line.IndexOf('=');
                        if (i > 0 && int.TryParse(line.Substring(i + 1), out var v)) values[line.Substring(0, i)] = v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Changes stay in memory until Save; unlike Unity, nothing writes them out when the
        /// application quits.
        /// </summary>
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>Forgets what was read, so the next use reads the file again.</summary>
        internal static void Unload() => values = null;
        internal static IEnumerable<KeyValuePair<string, int>> All => Values.OrderBy(p => p.Key, StringComparer.Ordinal);
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0f;
        public void SetFloat(string property, float value) => floats[property] = value;
        public Vector4 GetVector(string property) => vectors.TryGetValue(property, out var v) ? v : Vector4.zero;
        public void SetVector(string property, Vector4 value) => vectors[property] = value;
        public override string ToString() => string.Join(" ", new[] { name }.Concat(floats.Select(p => p.Key + "=" + p.Value.ToString(System.Globalization.CultureInfo.InvariantCulture))).Concat(vectors.Select(p => p.Key + "=" + p.Value)));
    }

    public static class Resources
    {
        /// <summary>
        /// Never gives null for non-text types, unlike Unity, which gives null when no asset is at
        /// the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var shortName = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(TextAsset))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                return File.Exists(file) ? (T)(Object)new TextAsset { name = shortName, text = File.ReadAllText(file) } : null;
            }
            // Art and sound are not shipped: a blank placeholder named after the asset.
            var asset = (T)Activator.CreateInstance(typeof(T) == typeof(Texture) ? typeof(Texture2D) : typeof(T));
            asset.name = shortName;
            return asset;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}
