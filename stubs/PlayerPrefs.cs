// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a plain text file that the environment
// variable PLAYERPREFS_FILE names (no variable: memory only). One key a line: "<int|float|string> <key> = <value>";
// blank lines and lines starting with # are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> loaded;

        // Loaded on first use; each value is an int, a float or a string.
        static Dictionary<string, object> Values => loaded ??= Load();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            string path = FilePath;
            if (string.IsNullOrEmpty(path)) return;
            File.WriteAllLines(path, Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Value switch
            {
                int i => $"int {p.Key} = {i.ToString(CultureInfo.InvariantCulture)}",
                float f => $"float {p.Key} = {f.ToString(CultureInfo.InvariantCulture)}",
                _ => $"string {p.Key} = {p.Value}",
            }));
        }

        // Drops the values in memory; the next use reads the file again.
        internal static void Unload() => loaded = null;

        static Dictionary<string, object> Load()
        {
            var values = new Dictionary<string, object>();
            string path = FilePath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return values;
            string[] lines = File.ReadAllLines(path);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].TrimStart();
                if (line.Length == 0 || line.StartsWith('#')) continue;
                // An empty string value may have lost its trailing space to an editor: "string Key =".
                int space = line.IndexOf(' '), equals = line.IndexOf(" = ", StringComparison.Ordinal);
                if (equals < 0 && line.EndsWith(" =")) equals = line.Length - 2;
                string key = space < 0 || equals <= space ? "" : line.Substring(space + 1, equals - space - 1).Trim();
                string value = key.Length == 0 ? "" : line.Substring(Math.Min(equals + 3, line.Length));
                object parsed = key.Length == 0 ? null : line.Substring(0, space) switch
                {
                    "int" when int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) => i,
                    "float" when float.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float f) => f,
                    "string" => value,
                    _ => null,
                };
                values[key] = parsed ?? throw new FormatException($"{path} line {n + 1}: expected '<int|float|string> <key> = <value>', got '{lines[n]}'");
            }
            return values;
        }
    }
}
