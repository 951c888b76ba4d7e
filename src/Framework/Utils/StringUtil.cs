using System.Collections.Generic;
using System.IO;
using FishRun;
using UnityEngine;

namespace Framework.Utils
{
    /// <summary>
    /// String helpers for player names.
    /// </summary>
    public static class StringUtil
    {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>
        /// A name drawn at random from the non-empty lines of StreamingAssets/RandomName.txt (the
        /// list ConfigManager read at start-up, or the file itself if that list is still empty).
        /// Empty string when there is no name at all. It uses its own random source, so it never
        /// disturbs the battle's seeded random numbers.
        /// </summary>
        public static string GetRandomName()
        {
            List<string> names = new List<string>();
            AddNames(names, ConfigManager.Instance.GetRandomNames());
            if (names.Count == 0)
            {
                string file = Path.Combine(Application.streamingAssetsPath, "RandomName.txt");
                if (File.Exists(file))
                {
                    AddNames(names, File.ReadAllLines(file));
                }
            }
            if (names.Count == 0)
            {
                return string.Empty;
            }
            lock (s_random)
            {
                return names[s_random.Next(names.Count)];
            }
        }

        private static void AddNames(List<string> names, IEnumerable<string> lines)
        {
            if (lines == null)
            {
                return;
            }
            foreach (string line in lines)
            {
                string name = line == null ? null : line.Trim();
                if (!string.IsNullOrEmpty(name))
                {
                    names.Add(name);
                }
            }
        }
    }
}
