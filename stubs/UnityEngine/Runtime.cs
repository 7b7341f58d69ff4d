// Stand-in for Unity's runtime services: Time, Input, KeyCode, Application, PlayerPrefs, Resources,
// Debug, Screen, SceneManager, yield instructions, WWW (a real HTTP GET) and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// In Unity these are read-only, as are frameCount and the unscaled values, while timeScale
        /// and fixedDeltaTime may be set. Here all of them are plain fields that any code can
        /// overwrite, and Reset puts back the starting values.
        /// </summary>
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime, fixedUnscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static int frameCount;
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = fixedUnscaledDeltaTime = 0;
            fixedDeltaTime = 0.02f; timeScale = 1; frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    /// <summary>Axes and key presses come from the host.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>();
        public static void SetAxis(string name, float value) { axes[name] = value; }
        /// <summary>The key goes down in the next frame and only in that frame.</summary>
        public static void PressKey(KeyCode key) { down[key] = Time.frameCount + 1; }
        /// <summary>
        /// An axis that was never set gives 0 here. Unity throws an ArgumentException for an axis
        /// name that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static bool GetKeyDown(KeyCode key) { int f; return down.TryGetValue(key, out f) && f == Time.frameCount; }
        internal static void Reset() { axes.Clear(); down.Clear(); }
    }

    public static class Application
    {
        public static bool isMobilePlatform;
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// This only logs the URL, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
    }

    /// <summary>Kept in one text file, a key a line; Path says where. Written by Save and on quit, as in Unity.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;
        public static string Path
        {
            get { return path; }
            set
            {
                path = value;
                values.Clear();
                if (path == null || !File.Exists(path)) return;
                foreach (var line in File.ReadAllLines(path))
                {
                    var p = line.Split(new[] { '\t' }, 3);
                    if (p.Length < 3) continue;
                    values[p[1]] = p[0] == "int" ? (object)int.Parse(p[2]) : p[0] == "float" ? (object)float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : p[2];
                }
            }
        }
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(v => v.Key, StringComparer.Ordinal); } }

        static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
        static void Set(string key, object value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, All.Select(v => (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + v.Key + "\t"
                + (v.Value is float ? ((float)v.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : v.Value)));
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadPrefab(path); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static bool fullScreen;
        /// <summary>
        /// The new size takes effect at once here. Unity applies a resolution change only after the
        /// current frame ends, and its width and height cannot be assigned directly.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A real HTTP GET; the standard http_proxy setting, read at each request, applies.</summary>
    public class WWW
    {
        readonly System.Threading.Tasks.Task<byte[]> download;
        Texture2D loaded;
        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy) handler.Proxy = new System.Net.WebProxy(proxy);
            var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
            download = client.GetByteArrayAsync(url);
        }
        /// <summary>Simulated frames take no real time, so a coroutine's next frame waits for the real download.</summary>
        internal bool Finish() { try { download.Wait(); } catch (AggregateException) { } return true; }
        public byte[] bytes
        {
            get
            {
                try { download.Wait(); } catch (AggregateException) { }
                return download.IsCompletedSuccessfully ? download.Result : new byte[0];
            }
        }
        /// <summary>The size comes from the PNG header; anything else gives the 8x8 error texture, as in Unity.</summary>
        public Texture2D texture
        {
            get
            {
                if (loaded != null) return loaded;
                var b = bytes;
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return loaded = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
            }
        }
        static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
    }

    /// <summary>
    /// Header and Range drop their arguments here, while Unity keeps them in public fields (header,
    /// min and max).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = Engine.SceneName(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();
        public void AddListener(Action<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToList()) l(arg0); }
    }
}
