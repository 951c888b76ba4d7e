/*
 * Loads every Thrift config table into a pool keyed by type and serves lookups from it, along with
 * version text, a server list, two name lists and a filter-word set. Initialize sets the load mode
 * and registers each reflected TBase type whose name ends in ConfigTable under a file path. It
 * then either loads those files one at a time through AssetsLoader, or syncs them from OSS and
 * reads them in one batch task. Both load paths deserialize each file into a new instance, pool it
 * by type, then build the filter-word set and fire the stored done callback. The getters go
 * through TryGetConfig, so they return null until the matching table is pooled, and some build
 * caches on first use.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Framework.Utils;
using Framework.Reflection;
using Thrift.Protocol;
using Communication;
using Framework.Common;
using System;
using System.Reflection;
using UnityEngine.SceneManagement;
using Config;
using AsyncFramework;
using FishRun.Utils;
namespace FishRun
{
    public class ConfigManager : Singleton<ConfigManager>
    {
        public ConfigManager()
        {
        }


        /// <summary>
        /// Largest key in the fish table, found by a full scan on first read and cached in
        /// maxFishConfigID; e.g. keys 1, 5 and 3 give 5. The cache is used only when positive, so a
        /// table whose keys are all zero or below is rescanned on every read.
        /// </summary>
        public int MAXFishConfigID
        {
            get
            {
                if (maxFishConfigID > 0)
                {
                    return maxFishConfigID;
                }
                else
                {
                    var fishconfigtable = Singleton<ConfigManager>.Instance.TryGetConfig<FishConfigTable>();
                    foreach (var item in fishconfigtable.Table)
                    {
                        if (item.Key > maxFishConfigID)
                        {
                            maxFishConfigID = item.Key;
                        }
                    }
                    return maxFishConfigID;
                }
            }

        }

        /// <summary>
        /// Registers the tables, starts loading them, then reads the version, server list and name
        /// lists. The filter words are read, and the callback fires, when the last table is in.
        /// </summary>
        public void Initialize(Action done)
        {
            // Must be set before RegisterConfig, because AddConfig reads this flag to choose
            // between the /Config/ key form and the local download path form.
            m_isLoadInStreamingAsset = true;
            // Stored for the completion handlers. With no registered tables, Load calls it at
            // once, before the version and name files below are read.
            m_onFinishedLoadCallback = done;

            RegisterConfig();

            if (m_isLoadInStreamingAsset)
            {
                Load();

            }
            else
            {
                DownloadDifferenceConfig();
                BeginLoadConfigSyncMutiThread();
            }
            // These reads start right after the table load is started and use no table.
            InitVerion();

            InitIpconfig();


            InitRandomName();

            InitAIRandomName();

        }


        /// <summary>
        /// Brings the local copy of each registered table in line with OSS. A file is downloaded
        /// over its local path when OSS reports an MD5 that differs from the local file's hash,
        /// which includes the case where the local file is absent. It runs before
        /// BeginLoadConfigSyncMutiThread, so the batch read sees the downloaded files.
        /// </summary>
        private void DownloadDifferenceConfig()
        {
            CheckDownloadDirectory();
            foreach (KeyValuePair<string, Type> item in m_configInitMap)
            {
                var md5 = File.Exists(item.Key) ? FileUtil.GetMD5HashFromFile(item.Key) : string.Empty;
                var OSSpath = GetOSSConfigName(item.Key);

                try
                {
                    var ossmd5 = Singleton<OSSManager>.Instance.GetMD5(OSSpath);

                    // A missing OSS hash skips the file and keeps what is on disk. The OSS hash is
                    // lowercased before the plain string comparison with the local hash.
                    if (!string.IsNullOrEmpty(ossmd5))
                    {
                        ossmd5 = ossmd5.ToLower();
                        if (md5 != ossmd5)
                        {
                            Singleton<OSSManager>.Instance.DownloadToFile(OSSpath, item.Key);
                        }
                    }
                }
                catch (Exception)
                {
                    // A failing OSS call or download is logged with the OSS key, and the loop
                    // moves on to the next table.
                    Debug.LogError("Error + " + OSSpath);

                }
            }
        }

        /// <summary>
        /// Creates the local config folder if it is absent, so downloaded files have a directory to
        /// be written into.
        /// </summary>
        private void CheckDownloadDirectory()
        {
            if (!Directory.Exists(GameConsts.GetLocalConfigPath()))
            {
                Directory.CreateDirectory(GameConsts.GetLocalConfigPath());
            }
        }

        /// <summary>
        /// 获取OSS中配置的Key
        /// </summary>
        /// <param name="str">配置的本地全路径</param>
        /// <returns></returns>
        private string GetOSSConfigName(string str)
        {
            // Keeps the last '/' and everything after it, so a path ending in
            // /FishConfigTable.byte maps to the OSS key config/table/FishConfigTable.byte. Both
            // key forms built by AddConfig put a '/' before the file name.
            var lastid = str.LastIndexOf('/');
            return "config/table" + str.Substring(lastid);
        }

        private void RegisterConfig()
        {
            // Only types whose name ends in ConfigTable become loadable tables. Each is keyed by
            // its type name plus .byte, e.g. FishConfigTable gives FishConfigTable.byte.
            var list = Singleton<ReflectionManager>.Instance.GetTypes(typeof(TBase));
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item.Name.EndsWith("ConfigTable"))
                {
                    var key = item.Name + ".byte";
                    Debug.Log("add Config = "+ key);
                    AddConfig(item.Name + ".byte", item);
                } 
            }

        }

        void AddConfig(string key, Type value)
        {
            // In streaming mode the key is a /Config/ path and a repeated key is ignored. In
            // download mode the key is the full local file path, and Dictionary.Add throws on a
            // repeated key.
            if (m_isLoadInStreamingAsset)
            {
                if (!m_configInitMap.ContainsKey("/Config/" + key))
                {
                    m_configInitMap.Add("/Config/" + key, value);
                }
            }
            else
            {
                m_configInitMap.Add(GameConsts.GetLocalConfigPath() + key, value);
            }
        }

        /// <summary>
        /// Reads every registered file as bytes in one batch. The callback maps each result back to
        /// its type by the request path, deserializes it into a new instance and pools it. Unlike
        /// LoadOneConfigComplete, Add here throws if the type is already pooled, so this must run
        /// only once for a given pool.
        /// </summary>
        void BeginLoadConfigSyncMutiThread()
        {
            List<FileReadRequest> loadList = new List<FileReadRequest>();

            foreach (var item in m_configInitMap)
            {
                loadList.Add(new FileReadRequest(item.Key, FileReadRequest.FileType.Byte));
            }
            FileReaderTaskManager.BeginLoadFile(loadList, (List<FileReadResult> resultList) =>
            {
                for (int i = 0; i < resultList.Count; i++)
                {
                    // The request path is the m_configInitMap key the request was built from,
                    // which is how each result finds its table type.
                    var key = resultList[i].m_Request.m_strPath;
                    var bytes = resultList[i].GetByteContent();
                    var value = m_configInitMap[key];
                    TBase config = Activator.CreateInstance(value) as TBase;//创建实体类
                    ThriftSerialize.DeSerialize(config, bytes);
                    m_configPool.Add(value, config);
                }
                InitShiledWord();
                if (m_onFinishedLoadCallback != null)
                    m_onFinishedLoadCallback();
            });
        }

        /// <summary>
        /// Starts the sequential load: it copies the registered paths into m_configInitList so they
        /// can be addressed by index, resets m_cur to 0 and requests the first file. Each
        /// completion requests the next, so only one file is in flight at a time. Starting Load
        /// again while a chain runs would reset the shared index.
        /// </summary>
        void Load()
        {
            var total = m_configInitMap.Count;
            if (total <= 0)
            {
                if (m_onFinishedLoadCallback != null)
                    m_onFinishedLoadCallback();
                return;
            }

            m_configInitList.Clear();
            foreach (var item in m_configInitMap.Keys)
            {
                m_configInitList.Add(item);
            }
            m_cur = 0;
            LoadOneConfig();
        }
        /// <summary>
        /// Requests the file at m_cur; AssetsLoader passes its bytes to LoadOneConfigComplete.
        /// </summary>
        void LoadOneConfig()
        {
            SingletonMono<AssetsLoader>.Instance.LoadBytes(
                m_configInitList[m_cur], LoadOneConfigComplete);
        }

        /// <summary>
        /// Pools the table for the path at m_cur, then advances the index. With three registered
        /// tables m_cur goes 0, 1, 2; after the third file it reaches 3, which equals the count and
        /// ends the chain.
        /// </summary>
        void LoadOneConfigComplete(byte[] data)
        {
            // m_cur is read before the increment below, while it still names the file these bytes
            // came from.
            var value = m_configInitMap[m_configInitList[m_cur]];
            TBase config = Activator.CreateInstance(value) as TBase;//创建实体类
            ThriftSerialize.DeSerialize(config, data);
            // A type already in the pool keeps its first instance, so a repeated Load does not
            // throw here.
            if (!m_configPool.ContainsKey(value))
                m_configPool.Add(value, config);

            m_cur++;
            if (m_cur >= m_configInitList.Count)
            {
                // The filter words come from a loaded table, so they are read once every table is in.
                InitShiledWord();
                if (m_onFinishedLoadCallback != null)
                    m_onFinishedLoadCallback();
            }
            else
            {
                LoadOneConfig();
            }
        }

        /// <summary>
        /// 尝试获取某配置档
        /// 如果不存在，则报错
        /// </summary>
        public T TryGetConfig<T>() where T : class, TBase, new()
        {
            // Tables are pooled under their exact runtime type, so T must be the concrete table
            // class found by reflection.
            TBase result = null;
            if (m_configPool.TryGetValue(typeof(T), out result))
            {
                return (T)result;
            }
            else
            {
                Debug.LogErrorFormat("can not find {0}", typeof(T));
                return null;
            }
        }

        //初始化屏蔽字
        void InitShiledWord()
        {
            // The set is created even when the table turns out to be missing, so IsShiledWord then
            // finds no match.
            if (shiledWord == null)
            {
                shiledWord = new HashSet<string>();
            }

            var table = TryGetConfig<ShieldWordConfigTable>();
            if (table == null || table.Table == null)
            {
                return;
            }

            foreach (var item in table.Table.Values)
            {
                shiledWord.Add(item.Word);
            }
        }

        /// <summary>
        /// Returns true when any filter word appears anywhere inside word, e.g. the filter word
        /// "ab" matches "xaby". It is a substring scan over the whole set rather than an exact
        /// lookup, and it returns false before the set is built.
        /// </summary>
        public bool IsShiledWord(string word)
        {
            if (shiledWord != null)
            {
                foreach (var item in shiledWord)
                {
                    if (word.Contains(item))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Pattern shared by the id getters below. It returns null if the table is not pooled or
        /// has no row map. Otherwise it returns the row for id, and when the id is absent it logs a
        /// line and returns null.
        /// </summary>
        public FishConfig GetFishConfigByID(int id)
        {
            var table = TryGetConfig<FishConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            FishConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取level为{0}的鱼配置", id);
            }

            return config;
        }


        public AbilityConfig GetAbilityConfigById(int id)
        {
            var table = TryGetConfig<AbilityConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            AbilityConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取id为{0}的技能配置", id);
            }

            return config;
        }

        public SystemConfig GetSystemConfigById(int id)
        {
            var table = TryGetConfig<SystemConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            SystemConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取id为{0}的系统配置", id);
            }

            return config;
        }


        public GameConfig GetGameConfigById(int id)
        {
            var table = TryGetConfig<GameConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            GameConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取Id为{0}的游戏配置", id);
            }

            return config;
        }


        public BornPosConfig GetBornPosConfigById(int id)
        {
            var table = TryGetConfig<BornPosConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            BornPosConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取id为{0}的系统配置", id);
            }

            return config;
        }

        public CreepConfig GetCreepConfigById(int id)
        {
            var table = TryGetConfig<CreepConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            CreepConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取id为{0}的系统配置", id);
            }

            return config;
        }


        /// <summary>
        /// Deprecated
        /// </summary>
        /// 弃用BuffConfig
        public BuffConfig GetBuffConfigByBuffType(BuffType type)
        {
            return null;
        }


        /// <summary>
        /// Returns the buff types that the given buff type excludes, or null if it has none. The
        /// map is built from the buff table on the first call and reused afterwards. If that table
        /// is not yet pooled, nothing is cached and the next call tries again.
        /// </summary>
        public List<BuffType> GetExcludeType(BuffType bufftype)
        {

            if (excludeBuff == null)
            {
                var buffconfigtable = TryGetConfig<BuffConfigTable>();
                if (buffconfigtable == null || buffconfigtable.Table == null)
                {
                    return null;
                }

                excludeBuff = new Dictionary<BuffType, List<BuffType>>();
                foreach (var item in buffconfigtable.Table.Values)
                {
                    if (item.ExcludeBuffType == null || item.ExcludeBuffType.Count == 0)
                    {
                        continue;
                    }

                    // Only the first row seen for a buff type is kept; later rows with the same
                    // type are skipped.
                    if (excludeBuff.ContainsKey((BuffType)item.BuffType))
                    {
                        continue;
                    }

                    List<BuffType> list = new List<BuffType>();
                    for (int i = 0; i < item.ExcludeBuffType.Count; i++)
                    {
                        list.Add((BuffType)item.ExcludeBuffType[i]);
                    }
                    excludeBuff.Add((BuffType)item.BuffType, list);

                }
            }

            if (excludeBuff.ContainsKey(bufftype))
            {
                // Returns the cached list itself, so a caller that changes it also changes what
                // later calls get.
                return excludeBuff[bufftype];
            }

            return null;
        }


        public ShapechangerConfig GetShapechangeConfigByID(int id)
        {
            var table = TryGetConfig<ShapechangerConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            ShapechangerConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取id为{0}的ShapechangerConfig 配置", id);
            }

            return config;
        }

        public NewBieConfig GetNewBieConfigByID(int id)
        {
            var table = TryGetConfig<NewBieConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            NewBieConfig config = null;

            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogErrorFormat("无法获取id为{0}NewBieConfig 配置", id);
            }

            return config;
        }

        /// <summary>
        /// Same lookup as the other getters, but a missing id returns null without any log.
        /// </summary>
        public PlayerAIConfig GetPlayerAIConfigByID(int id)
        {
            var table = TryGetConfig<PlayerAIConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            PlayerAIConfig config = null;

            if (!table.Table.TryGetValue(id, out config))
            {
            }

            return config;
        }


        /// <summary>
        /// 获取玩家段位配置
        /// </summary>
        /// <param name="curparagraphScore"></param>
        /// <returns></returns>
        public PlayerParagraphConfig GetParagraphConfig(int curparagraphScore)
        {
            // Returns the first row whose CurMin..CurMax range contains the score, both ends
            // included. It also matches a row whose CurMin equals CurMax once the score is at or
            // above that value. E.g. a 100..199 row matches 150, and a row with both bounds at
            // 2000 matches 2500.
            var table = TryGetConfig<PlayerParagraphConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }
            foreach (var item in table.Table.Values)
            {
                if ((item.CurMax >= curparagraphScore && item.CurMin <= curparagraphScore) || (item.CurMin == item.CurMax && curparagraphScore >= item.CurMin))
                {
                    return item;
                }
            }

            return null;
        }
        /// <summary>
        /// A missing id here is logged at normal rather than error level, and the same holds for
        /// the id getters after this one.
        /// </summary>
        public BattleConfig GetBattleConfigByID(int id)
        {
            var table = TryGetConfig<BattleConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            BattleConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogFormat("无法获取id为{0}PlayerConfig 配置", id);
            }

            return config;
        }

        public DailyCompetitionConfig GetDailyCompetitionConfigByID(int id)
        {
            var table = TryGetConfig<DailyCompetitionConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            DailyCompetitionConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogFormat("无法获取id为{0}DailyCompetitionConfig 配置", id);
            }

            return config;
        }

        public DailySignInConfig GetDailySignInConfigByID(int id)
        {
            var table = TryGetConfig<DailySignInConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            DailySignInConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogFormat("无法获取id为{0}GetDailySignInConfig 配置", id);
            }

            return config;
        }


        /// <summary>
        /// Returns the whole sign-in table, or null when it is not pooled or has no row map.
        /// </summary>
        public DailySignInConfigTable GetDailySignInConfigTable()
        {
            var table = TryGetConfig<DailySignInConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            return table;
        }

        public ItemBaseConfig GetItemBaseConfigByID(int id)
        {
            var table = TryGetConfig<ItemBaseConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            ItemBaseConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogFormat("无法获取id为{0}GetItemBaseConfig 配置", id);
            }

            return config;
        }
        /// <summary>
        /// 获取奖励配置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AwardConfig GetAwardConfigById(int id)
        {
            var table = TryGetConfig<AwardConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            AwardConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogFormat("无法获取id为{0}ModelConfig 配置", id);
            }

            return config;
        }



        /// <summary>
        /// 获取emoji配置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public EmojiConfig GetEmojiConfigById(int id)
        {
            var table = TryGetConfig<EmojiConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            EmojiConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogFormat("无法获取id为{0}ModelConfig 配置", id);
            }

            return config;
        }

        /// <summary>
        /// 获取表情配置的主动表情列表
        /// </summary>
        /// <returns></returns>
        public List<EmojiConfig> GetInitiativeEmojiConfigList()
        {
            // Collects every row whose TriggerWay is 1, in the table's enumeration order.
            var initiativeEmojiList = new List<EmojiConfig>();
            var table = TryGetConfig<EmojiConfigTable>();
            foreach (var item in table.Table)
            {
                if (item.Value.TriggerWay == 1)
                {
                    initiativeEmojiList.Add(item.Value);
                }
            }
            return initiativeEmojiList;
        }

        /// <summary>
        /// Turns mass into a level id through BattleUtils, then does the same lookup as the int
        /// overload.
        /// </summary>
        public PlayerLevelConfig GetPlayerLevelConfig(float mass)
        {
            int id = BattleUtils.GetCharacterLevelIDByMass(mass);
            return GetPlayerLevelConfig(id);
        }

        public PlayerLevelConfig GetPlayerLevelConfig(int id)
        {
            var table = TryGetConfig<PlayerLevelConfigTable>();
            if (table == null || table.Table == null)
            {
                return null;
            }

            PlayerLevelConfig config = null;
            if (!table.Table.TryGetValue(id, out config))
            {
                Debug.LogFormat("无法获取id为{0}ModelConfig 配置", id);
            }

            return config;
        }


        /// <summary>
        /// Reads the version text from VersionInfo.ver in streaming assets and strips its newlines.
        /// The empty loop waits until the request is done, so the text is ready when the method
        /// returns. A failed read leaves version empty, so a later call reads again.
        /// </summary>
        private void InitVerion()
        {
            if (string.IsNullOrEmpty(version))
            {
                string url = Application.streamingAssetsPath + "/VersionInfo.ver";

                using (WWW request = new WWW(url))
                {
                    while (!request.isDone)
                    {

                    }

                    if (request.error == null || request.error.Length <= 0)
                    {
                        version = request.text;

                        Debug.Log(" Cur Git Version = " + version);
                    }
                    else
                    {
                        Debug.LogError(" Cur Git Version =  NULL  ");
                        version = string.Empty;
                    }
                }

                if (version.Length > 0)
                {
                    version = version.Replace("\n", string.Empty);
                }
            }

        }


        /// <summary>
        /// Builds the id-to-entry map from IPConfig.csv, one line per entry. A map that already has
        /// entries is kept as it is.
        /// </summary>
        private void InitIpconfig()
        {
            if (ipConfigs.Count > 0)
            {
                return;
            }
            string url = StreamingAssetURL.m_streamingAssetURL + "IPConfig.csv";

            using (WWW request = new WWW(url))
            {
                while (!request.isDone)
                {

                }

                if (request.error == null || request.error.Length <= 0)
                {
                    // Lines are split on \n and any \r is removed, so files with either line
                    // ending parse the same.
                    var texts = request.text.Split(new string[] { "\n" }, StringSplitOptions.None);


                    for (int i = 0; i < texts.Length; i++)
                    {
                        IpConfig conf = new IpConfig();
                        var id = conf.AnalysisConfig(texts[i].Replace("\r", string.Empty));

                        // Lines that fail to parse (id -1), ids of zero or below and repeated ids
                        // are skipped, so the first line for an id wins.
                        if (id > 0 && !ipConfigs.ContainsKey(id))
                        {
                            ipConfigs.Add(id, conf);
                        }


                    }

                }
                else
                {
                    Debug.LogError(" Read IP Config Error!");
                }


            }
        }

        /// <summary>
        /// Returns the live map held by the manager, not a copy.
        /// </summary>
        public Dictionary<int, IpConfig> GetIpConfigs()
        {
            return ipConfigs;
        }

        /// <summary>
        /// Fills the player name list from RandomName.txt, one trimmed line per name; a blank line
        /// still adds an empty entry. Nothing is read if the list already has names.
        /// </summary>
        private void InitRandomName()
        {
            if (_randomNames == null || _randomNames.Count <= 0)
            {
                string url = Application.streamingAssetsPath + "/RandomName.txt";
                string text = null;
                using (WWW request = new WWW(url))
                {
                    while (!request.isDone)
                    {

                    }

                    if (request.error == null || request.error.Length <= 0)
                    {
                        text = request.text;
                    }
                    else
                    {
                        Debug.Log(" Read Random Name Error" + request.error);
                    }
                }

                if (!string.IsNullOrEmpty(text))
                {
                    var names = text.Split(new string[] { "\n" }, StringSplitOptions.None);
                    for (int i = 0; i < names.Length; i++)
                    {
                        _randomNames.Add(names[i].Trim().Replace("\r", string.Empty));
                    }
                }
            }
        }

        /// <summary>
        /// Works like InitRandomName but reads AIName.txt into the AI name list.
        /// </summary>
        private void InitAIRandomName()
        {
            if (_AINames == null || _AINames.Count <= 0)
            {
                string url = Application.streamingAssetsPath + "/AIName.txt";
                string text = null;
                using (WWW request = new WWW(url))
                {
                    while (!request.isDone)
                    {

                    }

                    if (request.error == null || request.error.Length <= 0)
                    {
                        text = request.text;
                    }
                    else
                    {
                        Debug.Log(" Read Random Name Error" + request.error);
                    }
                }

                if (!string.IsNullOrEmpty(text))
                {
                    var names = text.Split(new string[] { "\n" }, StringSplitOptions.None);
                    for (int i = 0; i < names.Length; i++)
                    {
                        _AINames.Add(names[i].Trim().Replace("\r", string.Empty));
                    }
                }
            }
        }

        public string GetVersion()
        {
            return version;
        }
        public List<string> GetRandomNames()
        {
            return _randomNames;
        }
        public List<string> GetAINames()
        {
            return _AINames;
        }
        #region 私有变量
        /// <summary>
        /// 配置档，不依赖于序列化和反序列化只做存储使用
        /// </summary>
        private Dictionary<Type, TBase> m_configPool = new Dictionary<Type, TBase>();
        /// <summary>
        /// Maps each table's file path to its table type. These path keys drive both load paths and
        /// map the results back to types.
        /// </summary>
        private Dictionary<string, Type> m_configInitMap = new Dictionary<string, Type>();
        /// <summary>
        /// Ordered copy of the m_configInitMap keys, indexed by m_cur during the sequential load.
        /// </summary>
        private List<string> m_configInitList = new List<string>();


        bool m_isReady = false;

        Action m_onFinishedLoadCallback = null;
        HashSet<string> m_loadingMap = new HashSet<string>();
        Dictionary<int, IpConfig> ipConfigs = new Dictionary<int, IpConfig>();
        List<string> _randomNames = new List<string>();
        List<string> _AINames = new List<string>();
        /// <summary>
        /// Set to true by Initialize; it picks the key form in AddConfig and which load path runs.
        /// </summary>
        bool m_isLoadInStreamingAsset;
        string version;
        Dictionary<BuffType, BuffConfig> BuffConfigTable = new Dictionary<BuffType, BuffConfig>();
        /// <summary>
        /// Null until GetExcludeType first runs with the buff table pooled.
        /// </summary>
        Dictionary<BuffType, List<BuffType>> excludeBuff;
        HashSet<string> shiledWord;
        /// <summary>
        /// Cache for MAXFishConfigID; zero or below means it is scanned again on the next read.
        /// </summary>
        int maxFishConfigID;
        #endregion
        /// <summary>
        /// Index into m_configInitList of the file being loaded; LoadOneConfig and
        /// LoadOneConfigComplete share it.
        /// </summary>
        private int m_cur;
    }

    /// <summary>
    /// One entry of the server list: an id, an address string and a note, filled by AnalysisConfig.
    /// </summary>
    public class IpConfig
    {
        public int ID { get; private set; }

        public string Ip { get; private set; }

        public string Note { get; private set; }


        /// <summary>
        /// Parses a line of the form id,address,note and returns its id. It returns -1 when the
        /// line does not have exactly three comma-separated fields, or when the first field is not
        /// an int. E.g. "3,host,main" sets ID 3 and returns 3, while a two-field line returns -1.
        /// The properties are set only on success.
        /// </summary>
        public int AnalysisConfig(string value)
        {
            var array = value.Split(',');

            if (array == null || array.Length != 3)
            {
                return -1;
            }
            int tempid;
            if (!int.TryParse(array[0], out tempid))
            {
                return -1;
            }

            ID = tempid;
            Ip = array[1];
            Note = array[2];

            return ID;
        }
    }

}
