// Stand-in for the Unity engine: PlayerPrefs, kept in memory and written to a file the host names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is stored as {type letter, text}: "i" int, "f" float, "s" string.
        static Dictionary<string, string[]> values = new Dictionary<string, string[]>();
        static string filePath;

        // Null = memory only. Setting it loads that file (empty if missing); every change writes it.
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values = value != null && File.Exists(value)
                    ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(value))
                    : new Dictionary<string, string[]>();
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text = Get(key, "i");
            return text == null ? defaultValue : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string text = Get(key, "f");
            return text == null ? defaultValue : float.Parse(text, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s") ?? defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s", value); }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (filePath != null) File.WriteAllText(filePath, JsonSerializer.Serialize(values));
        }

        // A value of another type reads as missing, as in Unity.
        static string Get(string key, string type)
        {
            string[] entry;
            return values.TryGetValue(key, out entry) && entry[0] == type ? entry[1] : null;
        }

        static void Set(string key, string type, string text)
        {
            values[key] = new[] { type, text };
            Save();
        }
    }
}
