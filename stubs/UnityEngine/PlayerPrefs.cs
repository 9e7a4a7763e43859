// Stand-in for Unity's PlayerPrefs: ints, floats and strings by key, a missing key reading 0 or "".
// Kept in memory; once the host has opened a file, Save writes them there for the next start.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        /// <summary>Every saved key with its value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All() => values;

        /// <summary>Reads the prefs saved in path; Save writes them back there.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
            {
                values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }

        public static void Save()
        {
            if (file == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
                + (v.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : v.Value)));
        }
    }
}
