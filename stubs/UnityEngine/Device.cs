// Stand-in for the Unity engine (UnityEngine): the device and platform — input set by the host,
// the screen, PlayerPrefs saved to a file, Resources giving blank placeholders, scenes loaded by
// name through the host, movies and vibration that print what they do, and WWW with no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Input keeps what the host sets and, at BeginFrame, turns it into touches and key edges
    /// against the previous frame that EndFrame stores; loading, movies and downloads finish at
    /// once or are only logged.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Space, Return }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum ThreadPriority { Low, BelowNormal, Normal, High }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
    }

    // The input device: the host sets the pointer (a finger or the mouse), further fingers, keys and
    // acceleration before each frame; the frame turns them into touches, mouse events and key edges.
    public static class Input
    {
        static bool down, wasDown;
        static Vector2 pointer, lastPointer;
        static Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>(), lastFingers = new Dictionary<int, Vector2>();
        static readonly HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();
        static Touch[] current = new Touch[0];
        internal static bool pointerDownThisFrame { get { return down && !wasDown; } }
        internal static bool pointerUpThisFrame { get { return !down && wasDown; } }

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get { return new Vector3(pointer.x, pointer.y, 0); } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }
        /// <summary>
        /// The button argument is ignored, so every button reports the one pointer, unlike Unity,
        /// which tracks each mouse button on its own.
        /// </summary>
        public static bool GetMouseButton(int button) { return down; }

        // Host: the pointer in screen pixels from the bottom left, pressed or not.
        public static void SetPointer(bool pressed, Vector2 position) { down = pressed; pointer = position; }
        // Host: finger 0 is the pointer; the others only touch (a lifted finger ends where it was).
        public static void SetTouch(int finger, bool pressed, Vector2 position)
        {
            if (finger == 0) SetPointer(pressed, position);
            else if (pressed) fingers[finger] = position;
            else fingers.Remove(finger);
        }
        public static void SetKey(string name, bool held) { if (held) keys.Add(name); else keys.Remove(name); }

        /// <summary>
        /// An unknown key name gives false here, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) { return keys.Contains(name) && !lastKeys.Contains(name); }
        public static bool GetKeyUp(string name) { return !keys.Contains(name) && lastKeys.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        static string Name(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                default: return key.ToString().ToLowerInvariant();
            }
        }

        internal static void BeginFrame()
        {
            List<Touch> list = new List<Touch>();
            if (down || wasDown)
            {
                Touch t = new Touch();
                t.phase = down && !wasDown ? TouchPhase.Began : (!down ? TouchPhase.Ended : (pointer == lastPointer ? TouchPhase.Stationary : TouchPhase.Moved));
                t.position = pointer;
                t.deltaPosition = wasDown ? pointer - lastPointer : Vector2.zero;
                t.deltaTime = Time.deltaTime;
                list.Add(t);
            }
            foreach (KeyValuePair<int, Vector2> f in lastFingers)
                if (!fingers.ContainsKey(f.Key)) list.Add(new Touch { fingerId = f.Key, phase = TouchPhase.Ended, position = f.Value, deltaTime = Time.deltaTime });
            foreach (KeyValuePair<int, Vector2> f in fingers)
            {
                Vector2 last;
                bool held = lastFingers.TryGetValue(f.Key, out last);
                list.Add(new Touch { fingerId = f.Key, phase = !held ? TouchPhase.Began : (f.Value == last ? TouchPhase.Stationary : TouchPhase.Moved),
                    position = f.Value, deltaPosition = held ? f.Value - last : Vector2.zero, deltaTime = Time.deltaTime });
            }
            current = list.ToArray();
        }
        internal static void EndFrame()
        {
            wasDown = down;
            lastPointer = pointer;
            lastFingers = new Dictionary<int, Vector2>(fingers);
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
        }
        internal static void Reset()
        {
            down = wasDown = false; pointer = lastPointer = Vector2.zero; keys.Clear(); lastKeys.Clear(); fingers.Clear(); lastFingers.Clear();
            current = new Touch[0]; acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real display size and gives these properties no setter; here they read
        /// 960 by 640 until the host sets them.
        /// </summary>
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // Saved to a file (its path a setting of the host) and read back at start.
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.json";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (KeyValuePair<string, JsonElement> e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                    {
                        string text = e.Value.GetString();
                        values[e.Key] = text.StartsWith("i:") ? (object)int.Parse(text.Substring(2))
                            : text.StartsWith("f:") ? (object)float.Parse(text.Substring(2), System.Globalization.CultureInfo.InvariantCulture)
                            : text.Substring(2);
                    }
                return values;
            }
        }
        internal static void Reset() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static IDictionary<string, object> all { get { return Values; } }
        public static void Save()
        {
            Dictionary<string, string> text = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> e in Values)
                text[e.Key] = (e.Value is int ? "i:" : e.Value is float ? "f:" : "s:") + Convert.ToString(e.Value, System.Globalization.CultureInfo.InvariantCulture);
            File.WriteAllText(path, JsonSerializer.Serialize(text));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();
        // Missing art: a blank placeholder texture named after its path.
        public static Object Load(string path)
        {
            // Unity returns null for a path with no asset; here every path gives a texture, cached
            // so that the same path gives the same object.
            Texture2D t;
            if (!loaded.TryGetValue(path, out t)) { t = new Texture2D(64, 64); t.name = path; loaded[path] = t; }
            return t;
        }
        /// <summary>
        /// Nothing is unloaded here, where Unity frees assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unity's operation completes over later frames, with progress rising to 1; here it is
        /// done as soon as it is made.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static bool isLoadingLevel { get { return Player.loading; } }
        public static string loadedLevelName { get { return Player.loadedLevel; } }
        // Handed to the host, which builds that scene's placeholders.
        public static void LoadLevel(string name) { Player.LoadScene(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { Player.LoadScene(name, true); return new AsyncOperation(); }
    }

    public static class Handheld
    {
        public static readonly List<string> played = new List<string>();
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            // The movie is not played and bgColor is ignored; the path is only recorded and
            // logged, where Unity plays it on handheld devices.
            played.Add(path);
            Debug.Log("movie: " + path + " (" + controlMode + ")");
            return true;
        }
        public static void Vibrate() { Debug.Log("vibrate"); }
    }

    // No network here: every request ends at once with an error.
    public class WWW
    {
        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get { return "no network"; } }
        public string text { get { return ""; } }
        public WWW(string url) { this.url = url; }
        /// <summary>
        /// Unity replaces the texture's contents with the downloaded image; here the texture is
        /// left as it was.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D tex) { }
    }
}
