// Stand-in for the Unity engine (part): PlayerPrefs (a JSON file in a folder), Debug (standard error),
// Application and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    // Kept in GAME_PREFS_DIR/prefs.json (default: local app data/cafe-game). Read on first use; written
    // by Save and at the end of any frame that changed it (Unity writes them when the player quits).
    public static class PlayerPrefs
    {
        static SortedDictionary<string, object> entries;
        static string file;
        static bool dirty;

        internal static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cafe-game") : dir;
            }
        }
        static SortedDictionary<string, object> Entries
        {
            get
            {
                if (entries != null) return entries;
                file = Path.Combine(Folder, "prefs.json");
                entries = new SortedDictionary<string, object>(StringComparer.Ordinal);
                if (File.Exists(file))
                    foreach (JProperty p in JObject.Parse(File.ReadAllText(file)).Properties())
                        entries[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value : (object)(string)p.Value;
                return entries;
            }
        }
        static void Set(string key, object value) { Entries[key] = value; dirty = true; }

        public static int GetInt(string key, int defaultValue = 0) => Entries.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Entries.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { Entries.Clear(); dirty = true; }
        internal static void Save()
        {
            if (entries == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(entries, Formatting.Indented));
            dirty = false;
        }
        internal static void Flush() { if (dirty) Save(); }
        internal static void Drop() { entries = null; dirty = false; }
    }

    public static partial class Debug
    {
        public static void Log(object message, Object context = null) => Console.Error.WriteLine(message ?? "Null");
        public static void LogWarning(object message, Object context = null) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message, Object context = null) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception, Object context = null) => Console.Error.WriteLine("Exception: " + exception);
        /// <summary>
        /// Does nothing here, unlike Unity, which pauses the editor.
        /// </summary>
        public static void Break() { }
        public static void DebugBreak() { }
    }

    public static partial class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor => false;
        // Beside the PlayerPrefs file.
        public static string persistentDataPath { get { string p = PlayerPrefs.Folder; Directory.CreateDirectory(p); return p; } }
        /// <summary>
        /// Only prints the URL to standard output, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static partial class Screen
    {
        /// <summary>
        /// Fixed values here, unlike Unity, which reports the real display's size and density.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static float dpi => 96;
    }
}
