// Stand-in for UnityEngine's Input, Event, KeyCode, PlayerPrefs, Application, JsonUtility and Debug. The host presses and releases keys,
// buttons and axes through `Input.Press`/`Release`/`SetAxis`; PlayerPrefs live in a JSON file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum EventType { KeyDown, KeyUp, Repaint }

    public class Event
    {
        public static Event current;
        public EventType type = EventType.Repaint;
        public KeyCode keyCode;
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly List<(string name, bool press)> pending = new List<(string, bool)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, KeyCode> buttonKeys = new Dictionary<string, KeyCode>
        {
            { "Cancel", KeyCode.Escape }, { "Submit", KeyCode.Return }, { "Jump", KeyCode.Space }
        };
        static List<Event> events = new List<Event>();
        public static Vector3 mousePosition;

        /// <summary>Host: presses a key (or a button by its Input Manager name); it reads as down in the next frame.</summary>
        public static void Press(KeyCode key) { pending.Add((key.ToString(), true)); }
        public static void Release(KeyCode key) { pending.Add((key.ToString(), false)); }
        public static void PressButton(string button) { pending.Add(("button:" + button, true)); }
        public static void ReleaseButton(string button) { pending.Add(("button:" + button, false)); }
        /// <summary>Host: holds an axis (e.g. "Horizontal", "Mouse X") at a value until set again.</summary>
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pending.Clear(); axes.Clear(); events.Clear(); mousePosition = Vector3.zero; }
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            events = new List<Event>();
            foreach (var (name, press) in pending)
            {
                if (press && held.Add(name)) down.Add(name);
                if (!press && held.Remove(name)) up.Add(name);
                KeyCode k;
                if (Enum.TryParse(name, out k)) events.Add(new Event { type = press ? EventType.KeyDown : EventType.KeyUp, keyCode = k });
            }
            pending.Clear();
        }
        internal static IEnumerable<Event> FrameEvents() { return events.Concat(new[] { new Event() }); }

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        /// <summary>
        /// A button that was not pressed by name and is not one of the three mapped above simply
        /// reads false here, while Unity throws an ArgumentException for a button name that isn't
        /// set up.
        /// </summary>
        public static bool GetButtonDown(string button) { return down.Contains("button:" + button) || (buttonKeys.ContainsKey(button) && GetKeyDown(buttonKeys[button])); }
        /// <summary>
        /// An axis not held through SetAxis comes from the arrow keys alone and jumps straight to
        /// -1, 0 or 1; holding both Right and Left, for example, gives 0. In Unity, Horizontal and
        /// Vertical also read the A/D and W/S keys and ease toward their target, and an unknown
        /// axis name throws, where here it gives 0.
        /// </summary>
        public static float GetAxis(string axis)
        {
            float v;
            if (axes.TryGetValue(axis, out v)) return v;
            if (axis == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axis == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
            return 0f;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static PlayerPrefs() { Reload(); }
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload()
        {
            prefs = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
        static void Set(string key, object value) { prefs[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e; int v;
            return prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out v) ? v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            JsonElement e;
            return prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public static class Application
    {
        /// <summary>The folder that the environment variable GAME_DATA_PATH names (a folder in the user's data otherwise); it always exists, as in Unity.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RunnerGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }
        public static void Quit() { PlayerPrefs.Save(); Engine.QuitRequested = true; }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Unlike Unity's JsonUtility, which fills only public fields and fields marked
        /// [SerializeField], System.Text.Json with these options also sets public properties and
        /// leaves private fields unset, even those marked [SerializeField].
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    public class Logger { public bool logEnabled = true; }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { if (unityLogger.logEnabled) Console.Error.WriteLine(message); }
        /// <summary>
        /// Draws nothing; in Unity the ray shows as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
