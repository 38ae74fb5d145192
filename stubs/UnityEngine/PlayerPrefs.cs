// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int, float and string values by key, kept
// in the file PlayerPrefs.json under Application.persistentDataPath; Save() writes the file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;
        private static string _file;

        private static Dictionary<string, object> Values
        {
            get
            {
                // The values live in one JSON file here, while Unity keeps them in platform
                // storage, such as the registry on Windows or a plist on macOS.
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (_values == null || file != _file)
                {
                    _file = file;
                    _values = new Dictionary<string, object>();
                    if (File.Exists(file))
                    {
                        // Each entry is [type, key, value] with type "i", "f" or "s".
                        foreach (string[] entry in JsonSerializer.Deserialize<string[][]>(File.ReadAllText(file)))
                        {
                            _values[entry[1]] = entry[0] == "i" ? int.Parse(entry[2], CultureInfo.InvariantCulture)
                                : entry[0] == "f" ? (object)float.Parse(entry[2], CultureInfo.InvariantCulture) : entry[2];
                        }
                    }
                }
                return _values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); }

        public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }

        public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }

        public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            List<string[]> entries = new List<string[]>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                entries.Add(new[] { type, pair.Key, System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture) });
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, JsonSerializer.Serialize(entries));
        }

        // The engine writes the values when the program ends; the host's Reset ends a run.
        internal static void Unload()
        {
            if (_values != null) Save();
            _values = null;
        }
    }
}
