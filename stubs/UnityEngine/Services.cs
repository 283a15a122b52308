// Stand-in for UnityEngine's static services (Unity 4 API): Time, Debug, Input, PlayerPrefs,
// Application, Screen and LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>Real seconds of this frame (stand-in's own; for tweens that ignore time scale).</summary>
        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Mathf.Max(0f, value); }
        }

        internal static void Advance(float realSeconds)
        {
            unscaledDeltaTime = realSeconds;
            deltaTime = realSeconds * s_TimeScale;
            time += deltaTime;
            realtimeSinceStartup += realSeconds;
        }

        internal static void ResetClock()
        {
            s_TimeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes the message to standard output, with no log type, context or stack trace as
        /// Unity's console keeps; the two methods below only add a text prefix.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Only five keys, numbered from 0, unlike Unity's KeyCode, which lists every key and gives Z
    /// the value 122.
    /// </summary>
    public enum KeyCode
    {
        Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedSinceFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releasedSinceFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> upThisFrame = new HashSet<KeyCode>();
        static readonly bool[] clickPending = new bool[3];
        static readonly bool[] clickThisFrame = new bool[3];

        /// <summary>
        /// Settable here so the host can place the pointer; in Unity it is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key) || downThisFrame.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return downThisFrame.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return upThisFrame.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return clickThisFrame[button];
        }

        internal static void Hold(KeyCode key)
        {
            if (held.Add(key))
            {
                pressedSinceFrame.Add(key);
            }
        }

        internal static void Release(KeyCode key)
        {
            if (held.Remove(key))
            {
                releasedSinceFrame.Add(key);
            }
        }

        internal static void ClickButton(int button)
        {
            clickPending[button] = true;
        }

        /// <summary>What was pressed or released since the last frame counts as down or up in this one.</summary>
        internal static void BeginFrame()
        {
            downThisFrame.Clear();
            downThisFrame.UnionWith(pressedSinceFrame);
            pressedSinceFrame.Clear();
            upThisFrame.Clear();
            upThisFrame.UnionWith(releasedSinceFrame);
            releasedSinceFrame.Clear();
            for (int i = 0; i < clickPending.Length; i++)
            {
                clickThisFrame[i] = clickPending[i];
                clickPending[i] = false;
            }
        }

        internal static void ResetState()
        {
            held.Clear();
            pressedSinceFrame.Clear();
            downThisFrame.Clear();
            releasedSinceFrame.Clear();
            upThisFrame.Clear();
            Array.Clear(clickPending, 0, clickPending.Length);
            Array.Clear(clickThisFrame, 0, clickThisFrame.Length);
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Saved values in memory; when the host names a file they are read from it and every change is
    /// written back, so progress lasts between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Host side: keep the values in this file (read now, written on every change).</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string raw = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
                        break;
                    default:
                        values[key] = raw;
                        break;
                }
            }
        }

        internal static void Detach()
        {
            file = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            values[key] = value ?? string.Empty;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (file == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string raw = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(raw)).Append('\n');
            }
            File.WriteAllText(file, sb.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>Loads the level at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.LoadLevelLater(name);
        }

        /// <summary>Asks the host to end; it sends OnApplicationQuit and stops.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address; Unity opens it with the system's browser or handler.
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed fields here that follow no window; Unity's width and height are read-only
        /// properties giving the current resolution.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>The built-in layers keep Unity's numbers; other names get the next free layer.</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name is added as a new layer, unlike Unity, which answers -1; here -1
            // comes back only once 32 names are taken.
            int index = names.IndexOf(layerName);
            if (index < 0 && names.Count < 32)
            {
                names.Add(layerName);
                index = names.Count - 1;
            }
            return index;
        }
    }
}
