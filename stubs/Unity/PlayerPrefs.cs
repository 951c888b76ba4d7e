// Stand-in for the Unity engine (headless): PlayerPrefs, kept in the file PlayerPrefs.txt in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly object s_lock = new object();
        private static Dictionary<string, object> s_values;
        private static string s_file;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                    s_values = Read(s_file);
                }
                return s_values;
            }
        }

        // One line per key: type letter (i, f, s), tab, escaped key, tab, escaped value.
        private static Dictionary<string, object> Read(string file)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(file))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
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
                        if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                        {
                            values[key] = i;
                        }
                        break;
                    case "f":
                        if (float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
                        {
                            values[key] = f;
                        }
                        break;
                    default:
                        values[key] = raw;
                        break;
                }
            }
            return values;
        }

        private static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            string temp = s_file + ".tmp";
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            File.Move(temp, s_file, true);
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        private static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (s_lock)
            {
                Values[key] = value;
                // Each change rewrites the whole file straight away, whereas Unity keeps changes
                // in memory and writes them only on Save or when the application quits.
                Write();
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (s_lock)
            {
                return key != null && Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static bool HasKey(string key)
        {
            lock (s_lock)
            {
                return key != null && Values.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_lock)
            {
                if (key != null && Values.Remove(key))
                {
                    Write();
                }
            }
        }

        public static void DeleteAll()
        {
            lock (s_lock)
            {
                Values.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (s_lock)
            {
                if (s_values != null)
                {
                    Write();
                }
            }
        }

        // Forgets the loaded values so the next call reads the file again (HeadlessPlayer.Reset).
        internal static void Unload()
        {
            lock (s_lock)
            {
                s_values = null;
            }
        }
    }
}
