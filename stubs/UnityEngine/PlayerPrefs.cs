// Stand-in for the Unity engine (PlayerPrefs): a plain stand-in that lets the project's code run; no rendering,
// physics or sound. The preferences live in one JSON file, playerprefs.json, under Application.persistentDataPath;
// it is written on every change and read again when that folder changes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string s_Path;
        // Each value is kept with its kind: "i:5", "f:0.5", "s:text".
        private static Dictionary<string, string> s_Values = new Dictionary<string, string>();

        private static Dictionary<string, string> values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (path != s_Path)
                {
                    s_Path = path;
                    s_Values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        private static string Get(string key, string kind)
        {
            string value;
            if (values.TryGetValue(key, out value) && value.StartsWith(kind))
            {
                return value.Substring(2);
            }
            return null;
        }

        private static void Set(string key, string kind, string value)
        {
            values[key] = kind + value;
            // Unity keeps changes in memory until Save or quit, but this stub writes the file
            // after every set or delete.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, "i:");
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:", value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key, "f:");
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:", value);
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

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
            Dictionary<string, string> current = values;
            File.WriteAllText(s_Path, JsonSerializer.Serialize(current));
        }
    }
}
