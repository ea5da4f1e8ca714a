// Stand-in for the Unity engine (not Unity): Application, Time, Input, Screen, Debug, PlayerPrefs,
// Resources, GUI and the Android host classes. Settings come from the environment: UNITY_DATA_PATH,
// UNITY_LANGUAGE, UNITY_OFFLINE (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Korean, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Portrait = 1, Landscape = 3 }
    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName = "";
        /// URLs handed to OpenURL, in order.
        public static readonly List<string> openedUrls = new List<string>();
        /// <summary>
        /// This stub always reports Android, whereas Unity reports the platform the player is
        /// actually running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), out lang) ? lang : SystemLanguage.English;
            }
        }
        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { Engine.LoadLevel(name); return new AsyncOperation { level = name }; }
        /// <summary>
        /// This stub only records and logs the address, whereas Unity hands the URL to the device
        /// to open.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("[engine] OpenURL " + url); }
        /// <summary>
        /// This stub only logs, whereas Unity closes the running player.
        /// </summary>
        public static void Quit() { Debug.Log("[engine] Quit"); }
    }

    public static class Time
    {
        /// The fixed step of one frame, before timeScale.
        public const float step = 0.02f;
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// This stub uses a fixed 0.02 s scaled by timeScale, whereas Unity's deltaTime is the
        /// measured duration of the last frame.
        /// </summary>
        public static float deltaTime { get { return step * timeScale; } }
        internal static void Advance() { time += deltaTime; realtimeSinceStartup += step; }
        internal static void Reset() { time = 0; realtimeSinceStartup = 0; timeScale = 1; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; private set; }
        static bool down, up;
        static Vector3? pressed;
        static Touch[] current = new Touch[0];

        internal static void Clear() { down = up = false; pressed = null; current = new Touch[0]; held = null; }

        /// A tap is a press in one frame and its release in the next.
        internal static void NextFrame(Queue<Vector3> taps)
        {
            down = up = false;
            if (pressed.HasValue)
            {
                up = true;
                current = new[] { new Touch { position = pressed.Value, phase = TouchPhase.Ended, tapCount = 1 } };
                pressed = null;
            }
            else if (taps.Count > 0)
            {
                pressed = mousePosition = taps.Dequeue();
                down = true;
                current = new[] { new Touch { position = pressed.Value, phase = TouchPhase.Began, tapCount = 1 } };
            }
            else current = new Touch[0];
            if (held != null) { current = held; held = null; }
        }

        /// Touches a host holds for one frame, several at once (Engine.Hold).
        internal static Touch[] held;

        public static bool GetButtonDown(string button) { return down && button == "Fire1"; }
        public static bool GetButtonUp(string button) { return up && button == "Fire1"; }
        /// <summary>
        /// This stub returns true only in the frame of the press, the same as GetButtonDown,
        /// whereas Unity's GetButton stays true for as long as the button is held.
        /// </summary>
        public static bool GetButton(string button) { return down && button == "Fire1"; }
        public static bool GetMouseButtonDown(int button) { return down && button == 0; }
        public static bool GetMouseButtonUp(int button) { return up && button == 0; }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return current.ToArray(); } }
        public static Touch GetTouch(int i) { return current[i]; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.Landscape;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("EXCEPTION: " + e); }
    }

    /// Kept in memory and written to prefs.json under persistentDataPath on Save and at exit.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (values != null) Save(); }; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? JsonMapper.ToObject<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
                return values;
            }
        }
        internal static void Reload() { values = null; }

        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(GetString(key, null), out v) ? v : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            float v;
            return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { System.IO.File.WriteAllText(File, JsonMapper.ToJson(Values)); }
    }

    public static class GUI
    {
        /// The button a host clicked: "label" is the first Button with that label in a frame's
        /// OnGUI, "label#n" the n-th after it (from 0); it answers true once.
        public static string clicked;
        /// The slider a host moved: the n-th HorizontalSlider of a frame's OnGUI (from 0) gives slideTo once.
        public static int slideAt = -1;
        public static float slideTo;
        static int frame = -1, sliders;
        static readonly Dictionary<string, int> seen = new Dictionary<string, int>();

        public static bool Button(Rect r, string label) { return Take(label); }
        internal static bool Take(string label)
        {
            NewFrame();
            int n;
            seen.TryGetValue(label, out n);
            seen[label] = n + 1;
            if (clicked != label && clicked != label + "#" + n) return false;
            clicked = null;
            return true;
        }
        internal static float Slide(float value, float left, float right)
        {
            NewFrame();
            if (sliders++ == slideAt) { value = slideTo; slideAt = -1; }
            return Mathf.Clamp(value, left, right);
        }
        internal static void Reset() { clicked = null; slideAt = -1; frame = -1; }
        static void NewFrame()
        {
            if (frame == Engine.frameCount) return;
            frame = Engine.frameCount;
            seen.Clear();
            sliders = 0;
        }
    }
    public class GUIStyle { public int fontSize; public Color normalTextColor; }
    public class GUILayoutOption { }
    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Take(text); }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) { return GUI.Slide(value, left, right); }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
    }

    public enum EventType { MouseDown, MouseUp, MouseDrag, KeyDown, KeyUp, Repaint = 7, Layout = 8 }
    public class Event
    {
        public static Event current = new Event { type = EventType.Repaint };
        public EventType type;
        public Vector2 mousePosition;
    }

    /// The Android host: keeps the class name and the arguments it was given.
    public class AndroidJavaObject : IDisposable
    {
        public readonly string className;
        public readonly object[] args;
        public readonly List<string> calls = new List<string>();
        /// Every object made, in order, for a host or test to read.
        public static readonly List<AndroidJavaObject> made = new List<AndroidJavaObject>();
        public AndroidJavaObject(string className, params object[] args) { this.className = className; this.args = args; made.Add(this); }
        public T GetStatic<T>(string field) { return (T)Activator.CreateInstance(typeof(T), className + "." + field, new object[0]); }
        public void Call(string method, params object[] args) { calls.Add(method); }
        /// <summary>
        /// This stub records the method name and returns default(T) without calling anything,
        /// whereas Unity's AndroidJavaObject invokes the Java method through JNI and returns its
        /// result.
        /// </summary>
        public T Call<T>(string method, params object[] args) { calls.Add(method); return default(T); }
        public void CallStatic(string method, params object[] args) { calls.Add(method); }
        /// <summary>
        /// This stub does nothing here, whereas Unity's Dispose releases the Java object reference.
        /// </summary>
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
