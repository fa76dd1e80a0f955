// Unity エンジンの代役: Time, Debug, Application, PlayerPrefs, Resources, Screen, 属性.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    // 固定ステップの時間. ホストは 1 フレームを 1/60 秒として進める.
    public static class Time
    {
        public const float frameStep = 1f / 60f;
        static float now;
        internal static float levelLoadTime;
        public static float deltaTime { get; private set; }
        public static float time { get { return now; } }
        /// <summary>
        /// Follows game time, so it only moves when a frame advances, unlike Unity, which reports
        /// real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get { return now; } }
        public static float timeSinceLevelLoad { get { return now - levelLoadTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            deltaTime = frameStep;
            now += deltaTime;
            frameCount++;
        }
        internal static void ResetInternal()
        {
            now = levelLoadTime = 0f; deltaTime = 0f; frameCount = 0;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Application.Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogError(object message) { Application.Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Application.Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        // ホストが設定する値
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        public static string version = "1.0";
        public static string unityVersion { get { return "2018.4.0f1"; } }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // 開かれた URL と終了要求 (ホストが表示する)
        public static bool quitRequested { get; internal set; }
        public static event Action<string> urlOpened;

        [Obsolete("Use SceneManager.GetActiveScene().name")]
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        public static void OpenURL(string url)
        {
            if (urlOpened != null) urlOpened(url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        internal static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string stack = type == LogType.Exception && message is Exception ? ((Exception)message).StackTrace ?? "" : "";
            if (type == LogType.Exception && message is Exception) text = message.GetType().Name + ": " + ((Exception)message).Message;
            if (logMessageReceived != null) logMessageReceived(text, stack, type);
        }
    }

    // PlayerPrefs: persistentDataPath の下のファイル 1 つに保存する
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    var parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), v = Unescape(parts[2]);
                    switch (parts[0])
                    {
                        case "i": values[key] = int.Parse(v); break;
                        case "f": values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                        default: values[key] = v; break;
                    }
                }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = Values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t" +
                Escape(p.Value is float ? ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString()));
            File.WriteAllLines(FilePath, lines.ToArray(), Encoding.UTF8);
        }

        // 保存していない値を捨てる (アプリの強制終了と同じ)
        internal static void Unload() { values = null; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Player.LoadResource(path); }
        public static T Load<T>(string path) where T : Object { return Player.LoadResource(path) as T; }
        public static Object Load(string path, Type type) { var o = Player.LoadResource(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
        /// <summary>
        /// Unloads nothing and finishes at once, whereas Unity frees unused assets asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, settable values, while Unity reports the real screen size through
        /// read-only properties.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    // ---- 属性 ----
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    /// <summary>
    /// Both limits are dropped here, while Unity keeps them in its min and max fields.
    /// </summary>
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
}
