// Stand-in for the Unity engine (headless): Application, Screen, SystemInfo, Handheld, LayerMask and their enums.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }

    public enum ThreadPriority
    {
        Low = 0,
        Normal = 2
    }

    public static class Application
    {
        public const string DataPathVariable = "FISHRUN_DATA_PATH";
        public const string PersistentPathVariable = "FISHRUN_PERSISTENT_PATH";

        // The "Assets" folder beside the running program, or the folder that FISHRUN_DATA_PATH names.
        public static string dataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable(DataPathVariable);
                string path = string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Assets") : env;
                return Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
            }
        }

        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        // A per-user folder (FISHRUN_PERSISTENT_PATH, or ~/.local/share/FishRun), created on first use.
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable(PersistentPathVariable);
                string path = env;
                if (string.IsNullOrEmpty(path))
                {
                    string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
                    if (string.IsNullOrEmpty(root))
                    {
                        root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                    }
                    path = Path.Combine(root, "FishRun");
                }
                path = Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        // Sends OnApplicationQuit (at the end of the current frame, or now outside a frame); HeadlessPlayer.QuitRequested turns true.
        public static void Quit() => PlayerLoopCore.RequestQuit();
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        private static string s_deviceId;

        // SHA-1 of the machine id (or the host name), the user name and persistentDataPath, as 40 hex
        // digits: each data folder is an install of its own, as a second device would be.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_deviceId == null)
                {
                    string seed = Environment.MachineName;
                    try
                    {
                        if (File.Exists("/etc/machine-id"))
                        {
                            seed = File.ReadAllText("/etc/machine-id").Trim();
                        }
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed + "|" + Environment.UserName + "|" + Application.persistentDataPath));
                    s_deviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_deviceId;
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }

    // Layer names: Unity's built-in ones and the game's EnumLayer values.
    public struct LayerMask
    {
        private static readonly string[] s_names = new string[32];

        static LayerMask()
        {
            s_names[0] = "Default";
            s_names[1] = "TransparentFX";
            s_names[2] = "Ignore Raycast";
            s_names[4] = "Water";
            s_names[5] = "UI";
            s_names[20] = "Creep";
            s_names[21] = "Item";
            s_names[22] = "Character";
            s_names[24] = "Trap";
            s_names[25] = "Cheese";
        }

        public static int NameToLayer(string layerName) => Array.IndexOf(s_names, layerName);
    }
}
