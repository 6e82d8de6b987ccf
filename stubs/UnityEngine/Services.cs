// Stand-in for the Unity engine (UnityEngine): time, input, logging, the application, player
// preferences kept in a file, resources read from the shipped Resources folder, and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Here time is the frame count times a fixed step, where Unity reports seconds since
        /// startup taken from the clock and scaled by timeScale.
        /// </summary>
        public static float time { get { return frameCount * Host.FrameStep; } }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        private static int _downFrame = -1, _upFrame = -1;
        private static bool _held, _pressPending, _releasePending;

        public static Vector3 mousePosition { get; private set; }

        internal static void Press(Vector3 at) { mousePosition = at; _pressPending = true; }
        internal static void Release(Vector3 at) { mousePosition = at; _releasePending = true; }

        internal static void NextFrame()
        {
            if (_pressPending) { _pressPending = false; _held = true; _downFrame = Time.frameCount; }
            else if (_releasePending) { _releasePending = false; _held = false; _upFrame = Time.frameCount; }
        }

        /// <summary>
        /// Only button 0 is ever reported in this stub, while Unity also answers for the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _downFrame == Time.frameCount; }
        public static bool GetMouseButton(int button) { return button == 0 && _held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _upFrame == Time.frameCount; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        internal static readonly List<string> opened = new List<string>();
        private static string _dataPath;

        /// <summary>
        /// The version is fixed here, where Unity returns the version set for the build.
        /// </summary>
        public static string version { get { return "1.0"; } }

        /// <summary>
        /// The environment variable PERSISTENT_DATA_PATH, or a setting of the host, points it
        /// elsewhere; by default a folder under the user's local data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = _dataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "colour-blocks");
                Directory.CreateDirectory(path);
                return path;
            }
            set { _dataPath = value; }
        }

        /// <summary>Remembered (OpenedURLs) and printed; nothing is opened.</summary>
        public static void OpenURL(string url)
        {
            opened.Add(url);
            Console.Error.WriteLine("Application.OpenURL: " + url);
        }

        public static IReadOnlyList<string> OpenedURLs { get { return opened; } }
    }

    public static class GUIUtility
    {
        internal static readonly List<string> copied = new List<string>();

        /// <summary>Remembered (Copied) and printed.</summary>
        public static string systemCopyBuffer
        {
            get { return copied.LastOrDefault() ?? string.Empty; }
            set { copied.Add(value); Console.Error.WriteLine("Clipboard: " + value); }
        }

        public static IReadOnlyList<string> Copied { get { return copied; } }
    }

    /// <summary>Kept in the file PlayerPrefs.txt under Application.persistentDataPath, a line a key.</summary>
    public static class PlayerPrefs
    {
        private static string _loadedFrom;
        private static Dictionary<string, string> _values = new Dictionary<string, string>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                string file = FilePath;
                if (_loadedFrom != file)
                {
                    _loadedFrom = file;
                    _values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2)
                            .GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.Last()[1])
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set writes the file at once in this stub, while Unity keeps changes in memory
            // until Save or quit.
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }


        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        }

        /// <summary>
        /// Newlines become spaces in this stub, while Unity stores the string unchanged.
        /// </summary>
        public static void SetString(string key, string value) { Set(key, value.Replace("\n", " ")); }
        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string v) ? v : string.Empty;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Reads the Resources folder shipped beside the build.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            // Only text assets load here, while Unity loads any asset type.
            if (systemTypeInstance != typeof(TextAsset) || !Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
