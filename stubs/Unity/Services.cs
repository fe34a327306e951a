// Stand-in for the Unity engine (UnityEngine): Input, Screen, Resources, TextAsset, PlayerPrefs, SystemInfo, Application,
// GUI, and SceneManager (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum KeyCode
    {
        T = 116, PageDown = 281, RightControl = 305,
        Mouse0 = 323, Mouse1,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal class State
        {
            public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
            public readonly HashSet<int> buttons = new HashSet<int>();
            public Vector3 mouse;
            public Touch[] touches = new Touch[0];
            public float scroll;
        }

        static State s_Prev = new State(), s_Now = new State();
        internal static State s_Next = new State();
        static readonly HashSet<int> s_Held = new HashSet<int>();

        internal static void NextFrame()
        {
            s_Prev = s_Now;
            s_Now = s_Next;
            s_Next = new State { mouse = s_Now.mouse };
            s_Next.buttons.UnionWith(s_Held);
        }
        internal static void Reset()
        {
            s_Prev = s_Now = s_Next = new State();
            s_Held.Clear();
        }

        // A button that stays down from the next frame on until it is let go (a finger resting on the screen).
        internal static void Hold(int button, bool held)
        {
            if (held)
            {
                s_Held.Add(button);
                s_Next.buttons.Add(button);
            }
            else
            {
                s_Held.Remove(button);
                s_Next.buttons.Remove(button);
            }
        }

        public static bool GetKeyDown(KeyCode key) => s_Now.keys.Contains(key) && !s_Prev.keys.Contains(key);
        public static bool GetMouseButton(int button) => s_Now.buttons.Contains(button);
        public static bool GetMouseButtonDown(int button) => s_Now.buttons.Contains(button) && !s_Prev.buttons.Contains(button);
        public static bool GetMouseButtonUp(int button) => !s_Now.buttons.Contains(button) && s_Prev.buttons.Contains(button);
        public static Vector3 mousePosition => s_Now.mouse;
        public static Touch[] touches => (Touch[])s_Now.touches.Clone();
        public static int touchCount => s_Now.touches.Length;
        /// <summary>
        /// Any axis other than the scroll wheel gives 0 in this stub, while Unity throws for an
        /// axis name that isn't set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? s_Now.scroll : 0;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 720 here, whatever the window size, unlike Unity, which reports the current
        /// screen width in pixels.
        /// </summary>
        public static int width => 720;
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset() { m_Bytes = new byte[0]; }
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; m_Name = name; }
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public override string ToString() => text;
    }

    public class AsyncOperation : YieldInstruction { }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".json", ".txt", ".bytes" };
        static readonly Dictionary<(string, Type), Object> s_Placeholders = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// A path with no matching file gives a blank placeholder that carries the name and is
        /// cached per path and type, where Unity returns null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = Path.GetFileName(path);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in s_TextExtensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file), name);
                }
            Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
            if (!s_Placeholders.TryGetValue((path, type), out Object asset) || asset == null)
                s_Placeholders[(path, type)] = asset = Placeholder(name, type);
            return asset;
        }

        // Missing art: a blank object of the asked type that carries the name.
        static Object Placeholder(string name, Type type)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true) { m_IsPlaceholder = true };
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.m_Name = name;
            return o;
        }

        /// <summary>
        /// Unloads nothing in this stub; Unity frees the assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void Reset() => s_Placeholders.Clear();
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_File;

        static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(Player.DataDir, "playerprefs.txt");
                if (s_Values != null && file == s_File) return s_Values;
                s_File = file;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        s_Values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                return s_Values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each set or DeleteAll rewrites the whole file at once, while Unity keeps values in
        /// memory until PlayerPrefs.Save or quit.
        /// </summary>
        static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string type = kv.Value is int ? "i" : "s";
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string tmp = s_File + ".tmp";
            File.WriteAllText(tmp, sb.ToString());
            File.Move(tmp, s_File, true);
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Player.DataDir, "device_id.txt");
                if (File.Exists(file)) return File.ReadAllText(file).Trim();
                string id = Guid.NewGuid().ToString("N");
                File.WriteAllText(file, id);
                return id;
            }
        }
    }

    public static class Application
    {
        public static string dataPath => Player.DataDir;
        /// <summary>
        /// Only records the address and opens nothing, unlike Unity, which hands it to the system
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Player.LastOpenedUrl = url;
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and is never pressed, while Unity draws a button and returns true on the
        /// frame it is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) => false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (Player.HasScene(sceneName)) Player.RequestScene(sceneName);
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
