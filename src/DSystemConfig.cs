/*
 * Keeps one instance of each ConfigBase subclass, keyed by its short type name, and works out
 * where a config text file lives. Initialize registers the known config types, and GetConfig
 * returns a registered instance or creates one on first request. LoadConfig1 chooses between the
 * persistent-data copy, refreshed from the remote store when its MD5 differs, and the
 * streaming-assets copy. LoadConfig reads the text itself from Resources or from disk.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using FishRun;
using Framework.Utils;

/// <summary>
/// this condition should use res_folder/xxx
/// </summary>
public class DSystemConfig
{
    /// <summary>
    /// Keyed by Type.Name, so two config classes with the same short name in different namespaces
    /// would share one slot.
    /// </summary>
    protected Dictionary<string, ConfigBase> configs = new Dictionary<string, ConfigBase>();

    /// <summary>
    /// Only creates empty instances; their tables stay empty until Load is given text.
    /// </summary>
    public bool Initialize()
    {
        this.AddConfig<GameGlobalConfig>(GameDefine.Config.GameGlobalConfig);
        this.AddConfig<MapConfig>(GameDefine.Config.MapConfig);
        this.AddConfig<PlayerConfig>(GameDefine.Config.PlayerConfig);
        this.AddConfig<NpcConfig>(GameDefine.Config.NpcConfig);
        this.AddConfig<TrapConfig>(GameDefine.Config.TrapConfig);
        this.AddConfig<ItemConfig>(GameDefine.Config.ItemConfig);
        this.AddConfig<BuffConfig>(GameDefine.Config.BuffConfig);
        this.AddConfig<DistConfig>(GameDefine.Config.DistConfig);
        this.AddConfig<NoviceConfig>(GameDefine.Config.NoviceConfig);
        this.AddConfig<ChiefConfig>(GameDefine.Config.ChiefConfig);
        return true;
    }

    public Dictionary<string, ConfigBase> Configs() { return configs; }

    public void Dispose() { }

    public void Start(object startInfo) { }

    public void Update() { }

    public void OnGUI() { }

    /// <summary>
    /// A type not yet registered is created on demand, so Initialize does not have to run first.
    /// </summary>
    public T GetConfig<T>() where T : ConfigBase
    {
        Type t = typeof(T);
        if (!configs.ContainsKey(t.Name)
            && !AddConfig<T>(GameDefine.ConfigPath + "/" + t.Name))
        {
            return (T)(object)null;
        }
        return (T)(object)configs[t.Name];
    }

    /// <summary>
    /// Creates the instance through its parameterless constructor. A second call for an already
    /// registered type returns false and keeps the existing instance.
    /// </summary>
    protected bool AddConfig<T>(string assetFile) where T : ConfigBase
    {
        Type t = typeof(T);
        if (configs.ContainsKey(t.Name))
        {
            return false;
        }

        configs[t.Name] = Activator.CreateInstance<T>();
        return true;
    }


    /// <summary>
    /// 再沙河中找，2-》写-》储存工程configs-》fishrun
    /// </summary>
    public string LoadConfig1(string assetFile)
    {
        // Returns a path rather than the text. Outside streaming-asset mode the persistent copy is
        // refreshed first, and its path is returned even if the download failed.
        string locaPerssistDataFile = ConfigPersistentDataPath(assetFile);
        if (!GameConsts.IsLoadInStreamingAsset)
        {
            LoadingConfigFormOSS(locaPerssistDataFile);
        }
        else
        {
            locaPerssistDataFile = ConfigStreamingAssetPath(assetFile);
        }
        return locaPerssistDataFile;
    }

    string ConfigPersistentDataPath(string assetFile)
    {

        // Keeps only the part after the last '/', so "Tables/MapConfig" becomes m_writeURL +
        // "Config/MapConfig.txt". With no '/', LastIndexOf gives -1 and the whole name is kept.
        int index = assetFile.LastIndexOf('/');
        string lastName = assetFile.Substring(index + 1);
        return StreamingAssetURL.m_writeURL + "Config/" + lastName + ".txt";
    }

    string ConfigStreamingAssetPath(string assetFile)
    {
        int index = assetFile.LastIndexOf('/');
        string lastName = assetFile.Substring(index + 1);
        return StreamingAssetURL.m_streamingAssetURL + "Config/" + lastName + ".txt";
    }


    #region 新

    /// <summary>
    /// Load config from PC with the asset file path
    /// </summary>
    protected string LoadConfig(string assetFile, bool readFromLocal)
    {
        try
        {
            if (readFromLocal)
            {
                // Resources.Load wants a path relative to a Resources folder with no extension, so
                // "x/NpcConfig.txt" becomes "Config/NpcConfig".
                string newPath = "Config/" + System.IO.Path.GetFileNameWithoutExtension(assetFile);
                //This asset must be in a folder called 
                //"Resources" inside your project data, 
                //and no extension is needed.
                TextAsset t = Resources.Load(newPath) as TextAsset;
                // If no such TextAsset exists, the cast yields null and reading text throws, which
                // the catch logs and rethrows.
                return t.text;
            }
            else
            {
                return File.ReadAllText(assetFile);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load " + assetFile + " config error:" + e.Message + " " + e.StackTrace);
            throw e;
        }
    }


    void LoadingConfigFormOSS(string assetFile)
    {
        DownloadDifferenceConfig(assetFile);
    }

    void CheckDownloadDirectory()
    {
        // Creates the persistent Config folder so the download has somewhere to write.
        string directory = StreamingAssetURL.m_writeURL + "Config/";
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
    }

    string GetOSSConfigName(string str)
    {
        int index = str.LastIndexOf('/');
        // Maps a local path to the remote key, e.g. ".../Config/MapConfig.txt" becomes ossSubPath
        // + "/MapConfig.txt".
        return GameConsts.ossSubPath + "/" + str.Substring(index + 1);
    }

    void DownloadDifferenceConfig(string file)
    {
        CheckDownloadDirectory();
        // A missing local file gets an empty hash, which cannot equal a non-empty remote hash, so
        // that file is downloaded.
        string localMd5 = File.Exists(file) ? FileUtil.GetMD5HashFromFile(file) : string.Empty;
        string ossFile = GetOSSConfigName(file);

        try
        {
            string ossMd5 = OSSManager.Instance.GetMD5(ossFile);
            // An empty remote hash skips the download and leaves any local copy as it is.
            if (!string.IsNullOrEmpty(ossMd5))
            {
                // The remote hash is lowercased before the comparison.
                ossMd5 = ossMd5.ToLower();
                if (localMd5 != ossMd5)
                {
                    if (OSSManager.Instance.DownloadToFile(ossFile, file))
                    {
                        // Both outcomes are logged at error level.
                        Debug.LogErrorFormat(" ===》 下载文件 {0} 成功", file);
                    }
                    else
                    {
                        Debug.LogErrorFormat(" =======<<<下载文件 {0} 失败", file);
                    }
                }
            }

        }
        catch (Exception)
        {
            // Any exception from the remote calls is logged with the key and swallowed, so loading
            // continues with whatever local file exists.
            Debug.LogError("Error + " + ossFile);
        }
    }

    #endregion
}
