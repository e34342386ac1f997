// Stand-in for the engine's PlayerPrefs: values by key in a text file in the working folder,
// read at first use and written at each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public const string fileName = "PlayerPrefs.txt";
        private static Dictionary<string, object> _values;

        private static Dictionary<string, object> values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, object>();
                    if (File.Exists(fileName))
                    {
                        foreach (string line in File.ReadAllLines(fileName))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                            {
                                _values[Unescape(parts[0])] = Parse(parts[1], Unescape(parts[2]));
                            }
                        }
                    }
                }
                return _values;
            }
        }

        private static object Parse(string type, string text)
        {
            switch (type)
            {
                case "int": return int.Parse(text, CultureInfo.InvariantCulture);
                case "float": return float.Parse(text, CultureInfo.InvariantCulture);
                default: return text;
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            return s.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        }

        /// <summary>
        /// Every Set rewrites the whole file at once, while Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : pair.Value.ToString();
                lines.Add(string.Join("\t", Escape(pair.Key), type, Escape(text)));
            }
            File.WriteAllLines(fileName, lines);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}
