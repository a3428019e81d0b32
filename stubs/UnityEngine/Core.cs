// Stand-in for the Unity engine (Time, Debug, Application, PlayerPrefs, JsonUtility, Resources, Input, scenes, attributes): plain, in memory.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.Time;
        public static float timeScale = 1f;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { }
        public static void LogError(object message) { }
    }

    public enum SystemLanguage { English = 10, Korean = 23 }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) { Host.urls.Add(url); }
        public static void Quit() { Host.quit = true; }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Nothing is written to disk here, unlike Unity's Save, so values live only in memory.
        /// </summary>
        public static void Save() { }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// This is built on System.Text.Json with public fields included, so unlike Unity's
        /// JsonUtility it leaves private [SerializeField] fields at their defaults.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3], pendDown = new bool[3], pendUp = new bool[3];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendKeys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                if (pendDown[i]) { down[i] = true; held[i] = true; }
                if (pendUp[i]) { up[i] = true; held[i] = false; }
                pendDown[i] = pendUp[i] = false;
            }
            keys.UnionWith(pendKeys); pendKeys.Clear();
        }
        internal static void EndFrame() { for (int i = 0; i < 3; i++) down[i] = up[i] = false; keys.Clear(); }
        internal static void Clear() { EndFrame(); for (int i = 0; i < 3; i++) held[i] = pendDown[i] = pendUp[i] = false; pendKeys.Clear(); mousePosition = Vector3.zero; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation(bool done) { isDone = done; }
        internal long requested = Engine.Frame;
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        /// <summary>
        /// The active scene name changes at once and nothing is unloaded or built, whereas Unity
        /// finishes the load in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { active = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(false) { scene = sceneName };
            loading.Add(op);
            return op;
        }

        // Loads asked for in an earlier frame finish now.
        internal static void Complete()
        {
            foreach (var op in loading.ToArray())
                if (op.requested < Engine.Frame) { op.isDone = true; active = op.scene; loading.Remove(op); }
        }
    }
}
