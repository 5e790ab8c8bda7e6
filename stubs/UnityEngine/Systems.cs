// A stand-in for the Unity engine: time, keyboard, screen, application, quality, audio listener,
// system info, PlayerPrefs (a plain file whose path is the PLAYERPREFS_FILE setting) and scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// Sums the stepped frame times rather than reading a wall clock as Unity does, so it
        /// advances only when Advance is called.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Fixed at 0.02 with no setter, while Unity lets this be changed.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
        internal static void Reset() { timeScale = 1f; deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f; }
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        JoystickButton7 = 337, JoystickButton9 = 339, Joystick1Button7 = 357, Joystick2Button7 = 377
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> previous = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }
        internal static void EndFrame() { previous.Clear(); previous.UnionWith(held); }
        internal static void Reset() { held.Clear(); previous.Clear(); }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// The fullscreen argument is ignored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Always Linux, whatever machine runs the program.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isMobilePlatform { get { return false; } }

        /// <summary>The game's version, from its build file (src/Assembly-CSharp.csproj).</summary>
        public static string version
        {
            get
            {
                Assembly game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp");
                return game?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "";
            }
        }
        public static void Quit() { Engine.RequestQuit(); }
        /// <summary>
        /// Only prints the address to the console; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class QualitySettings
    {
        static int level = 3;
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
        internal static void Reset() { level = 3; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // Derived from the machine name alone, so two machines with the same name report the
            // same value.
            get { return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    /// <summary>Kept in a plain file, a key a line (key, kind, value, tab-separated), written on every
    /// change, so that a later start reads what an earlier one saved.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values;

        public static string FilePath
        {
            get { return path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string[] parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                            values[parts[0]] = parts[1] + "\t" + parts[2];
                }
                return values;
            }
        }

        static string Get(string key, string kind)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith(kind + "\t") ? v.Substring(kind.Length + 1) : null;
        }
        static void Set(string key, string kind, string value)
        {
            Values[key] = kind + "\t" + value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "int");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, "float");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
    }

    /// <summary>Only reached on Android, which this stand-in never is.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation { }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame: every root object not kept with
        /// DontDestroyOnLoad ends, then the registered builder makes the scene.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        /// <summary>
        /// The returned operation has no progress or isDone, unlike Unity's, and the load still
        /// waits for the end of the frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.RequestScene(sceneName); return new AsyncOperation(); }
    }
}
