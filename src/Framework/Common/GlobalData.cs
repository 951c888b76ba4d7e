using System;

namespace Framework.Common
{
    /// <summary>
    /// Start-up settings set on GameApp in the scene (its globalData field). GameApp.Init copies
    /// them into GameConsts before anything connects or loads tables.
    /// </summary>
    [Serializable]
    public class GlobalData
    {
        /// <summary>Game server address.</summary>
        public string IP;

        /// <summary>Folder in cloud storage that holds the downloadable config tables.</summary>
        public string ossPath;

        /// <summary>True: read the tables from StreamingAssets instead of downloading them.</summary>
        public bool isLoadConfigFromLocal;
    }
}
