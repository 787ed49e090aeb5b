// Stand-in for the game engine's services: time, input, levels, prefs, device facts, GUI and web
// requests. Input comes from the host (see Host); prefs are kept in memory; GUI calls are recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { deltaTime = time = 0; timeScale = 1; }
    }

    public enum KeyCode { None, Space, Escape, C, JoystickButton2 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.KeysDown.Contains(key); }
        // By name, as "space" or "joystick button 2".
        public static bool GetKeyDown(string name)
        {
            // An unknown key name gives false here, whereas Unity throws an ArgumentException.
            return Host.KeysDown.Any(k => k.ToString().ToLowerInvariant() == name.Replace(" ", string.Empty));
        }
        public static bool GetMouseButtonDown(int button) { return Host.MouseButtonsDown.Contains(button); }
        public static int touchCount { get { return Host.Touches.Count; } }
        public static Touch GetTouch(int index) { return Host.Touches[index]; }
        /// <summary>
        /// An axis name the host has not set reads 0 here, whereas Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return Host.Axes.TryGetValue(axisName, out var v) ? v : 0; }
        public static Vector3 acceleration { get { return Host.Acceleration; } }
    }

    public static class Application
    {
        static readonly List<string> levels = new List<string>();
        static RuntimePlatform? _platform;

        /// <summary>The machine's own platform unless the host sets another.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                return _platform ?? (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
                    : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer);
            }
            set { _platform = value; }
        }

        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get { return levels[loadedLevel]; } }

        internal static void Reset()
        {
            levels.Clear();
            levels.Add(string.Empty);
            loadedLevel = 0;
            _platform = null;
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad and records the level.</summary>
        public static void LoadLevel(string name)
        {
            // Any name is accepted and added to the level list, whereas Unity loads only levels in
            // the build settings and logs an error for others. The old objects are also destroyed
            // at once here, while Unity finishes the load later.
            if (!levels.Contains(name)) levels.Add(name);
            loadedLevel = levels.IndexOf(name);
            Console.WriteLine("Level loaded: " + name);
            foreach (var go in Host.objects.ToArray())
                if (go.transform.parent == null && !go.keptOnLoad) go.DestroyTree();
        }

        public static void LoadLevel(int index) { LoadLevel(levels[index]); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation { isDone = true };
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
            Host.OpenedURLs.Add(url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Host.QuitCalled = true;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void Save() { }
    }

    public static class SystemInfo
    {
        /// <summary>Stable on one machine: made from the machine's name.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class QualitySettings
    {
        static int level = 5;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Math.Clamp(index, 0, 5); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(1);
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message, Object context = null)
        {
            Console.Error.WriteLine(message);
            Host.Errors.Add(message?.ToString());
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        public static int depth;
        /// <summary>
        /// The position is ignored and nothing is drawn; only the text is recorded.
        /// </summary>
        public static void Label(Rect position, string text) { Host.GuiLabels.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
        public static void DrawTexture(Rect position, Texture image) { Host.GuiTextures.Add(image?.name); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>
    /// A real HTTP request, made when it is created: a GET, or a POST of the form's fields. error is
    /// null on success, "couldn't connect to host" when nothing listens, else the status or reason.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public WWW(string url) : this(url, null) { }

        /// <summary>
        /// The request runs synchronously in the constructor and blocks the caller, which is why
        /// isDone is always true. Unity's WWW downloads in the background and is polled or yielded.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = form == null ? new HttpRequestMessage(HttpMethod.Get, url)
                    : new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) };
                using (var response = client.Send(request))
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException s && s.SocketErrorCode == SocketError.ConnectionRefused)
            {
                error = "couldn't connect to host";
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            bytes = bytes ?? new byte[0];
        }

        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Returns a new 1×1 texture and ignores the downloaded bytes, whereas Unity decodes the
        /// bytes as an image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(1, 1); } }
    }
}
