using Framework;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Holds startup switches that GameApp.Init fills from its global data, fixed game constants,
    /// and helpers that build folders under Application.persistentDataPath. The local config folder
    /// comes from the download helper, so ConfigManager's download path follows any change to it.
    /// </summary>
    public static class GameConsts
    {
        public static bool IsLocal;
        public static string SceneName;
        public static PlayMode playMode;
        //是否从streamingasset加载配置
        public static bool IsLoadInStreamingAsset;
        public const string CardImagePath = "Images/Card/";

        //开发工具服务器端口
        public const int port = 8844;

        //开发版服务器ossBucketName
        public const string DebugBucketName = "fishrun-test";

        //正式服务器ossBucketName
        public const string ReleaseBucketName = "fishrun";

        /// <summary>
        /// AI玩家数量
        /// </summary>
        public const int AIPlayerCount = 1;

        /// <summary>
        /// 玩家数量
        /// </summary>
        public const int PlayerCount = 8;

        /// <summary>
        /// 机器人模拟真人播放表情气泡时间间隔
        /// </summary>
        public const float PlayerScleTime = 1f;

        public const string TokenKey = "FishLoginTokenKey";
        public const string LoginTypeKey = "LoginTypeKey";
        public const float BattleLayer = 170f;

        /// <summary>
        /// 玩家超级大鱼等级
        /// </summary>
        public const int PlayerGiantLevel = 50;

        //从资源服获取Android下载目录
        public static string GetDownloadPath(string subPath = "")
        {
            // With subPath "Config" the result is persistentDataPath + "/Download/Config/", and
            // with no subPath it is just the /Download/ folder. The trailing slash lets callers
            // append a file name directly.
            string path = Application.persistentDataPath + "/Download/";
            if (!string.IsNullOrEmpty(subPath))
            {
                path += subPath + "/";
            }
            return path;
        }

        //获取本地Config文件路径
        public static string GetLocalConfigPath()
        {
            return GameConsts.GetDownloadPath("Config");
        }

        public static void Vibrate()
        {
            Handheld.Vibrate();
        }
        /// <summary>
        /// ossSubPath and IP below are overwritten from globalData in GameApp.Init; these initial
        /// values apply only until then.
        /// </summary>
        public static string ossSubPath = "Config";
        public static string IP = "release1.game-server.example";
    }
}
