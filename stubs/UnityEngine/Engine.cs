// Stand-in for the Unity engine (Time, Input, Screen, Application, SceneManager, PlayerPrefs,
// Debug), written for this project. PlayerPrefs keeps its values in a text file under
// Application.persistentDataPath, so they outlast a restart as on a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Unsmoothed here, giving the same value as deltaTime, where Unity averages recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frame;
        }

        internal static void Restart()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>The only input is the host's tap, which lasts one frame.</summary>
    public static class Input
    {
        /// <summary>
        /// Only button 0 ever reads as pressed, and only in the frame of a host tap, where Unity
        /// reads the real mouse.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.tapNow;
        public static int touchCount => Host.tapNow ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
            // Every touch reports Began in this stub, where Unity gives each touch its actual
            // phase, such as Moved or Ended.
            return new Touch { phase = TouchPhase.Began };
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;

        /// <summary>
        /// The fullscreen argument is ignored here, where Unity also switches the fullscreen mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static string persistentDataPath => Host.DataPath;
        public static string loadedLevelName => Host.activeScene;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Typed values by key, written to PlayerPrefs.txt at the end of a frame that changed them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;
        static bool dirty;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(loadedFrom))
                    foreach (string[] p in File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    {
                        string key = Uri.UnescapeDataString(p[0]), text = Uri.UnescapeDataString(p[2]);
                        values[key] = p[1] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
                            : p[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                    }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        static void Set(string key, object value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save()
        {
            dirty = true;
            Flush();
        }

        /// <summary>Drops what is in memory, as a restart does; the next read loads the file.</summary>
        internal static void Forget() => values = null;

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" +
                (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame; Host.SceneBuilder makes the scene's objects.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
