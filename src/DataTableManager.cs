/*
 * Loads every configuration table when the component starts, then serves typed lookups from those
 * tables. Start asks mSystemConfig for its config objects and turns each key into a path under
 * "Config". It fetches each file's text through WWW, one file at a time, and hands the text to
 * that config's Load. IsLoadConfigOver becomes true only after the loop ends, and every Get method
 * goes through GetConfig<T>, so callers should wait for that flag before reading tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FishRun;
using UnityEngine;

public class DataTableManager : MonoBehaviour
{
    /// <summary>
    /// Reset to false when Start begins and set to true once every file has been attempted,
    /// including files that failed to load.
    /// </summary>
    private bool isLoadConfigOver = false;

    private DSystemConfig mSystemConfig = new DSystemConfig();

    public bool IsLoadConfigOver
    {
        get
        {
            return this.isLoadConfigOver;
        }
    }

    #region --------------UnityMessages--------------
    private IEnumerator Start()
    {
        this.isLoadConfigOver = false;
        this.mSystemConfig.Initialize();

        Dictionary<string, ConfigBase> configs = this.mSystemConfig.Configs();
        foreach (var key in configs.Keys)
        {
            string configPath = this.mSystemConfig.LoadConfig1(string.Format("{0}/{1}", "Config", key));
            // Waiting on each request keeps the files loading in sequence. The lambda captures
            // this iteration's key, so each text reaches its own config.
            yield return this.loadConfig(configPath, (context) => {
                configs[key].Load(context);
            });
        }
        // A failed file is only logged, so the flag is still set even when some tables were never
        // filled.
        this.isLoadConfigOver = true;
    }
    #endregion --------------UnityMessages--------------


   public GameGlobalConfig.GameGlobalStruct GetGameGlobalConfig(int id)
    {
        return GetConfig<GameGlobalConfig>().GetGameGlobalById(id);
    }
    public List<float> GetAllTimeLine(int id)
    {
        return GetConfig<GameGlobalConfig>().GetTimeLine(id);
    }
    public float GetTime(int id, int index)
    {
        return GetConfig<GameGlobalConfig>().GetTime(id, index);
    }

    /// <summary>
    /// 获得地图配置表
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public MapStruct GetMapStructByID(string sceneId)
    {
        return this.GetConfig<MapConfig>().GetMapById(sceneId);
    }

    public DPlayerStruct GetPlayerStructByID(string playerID)
    {
        return this.GetConfig<PlayerConfig>().GetPlayerStructById(playerID);
    }

    /// <summary>
    /// 获得Npc配置表
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public NpcStruct GetNpcStructByID(int id)
    {
        return this.GetConfig<NpcConfig>().GetNpcStructById(id);
    }

    /// <summary>
    /// 获得Trap配置表
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TrapStruct GetTrapByID(int id)
    {
        return this.GetConfig<TrapConfig>().GetTrapById(id);
    }

    /// <summary>
    /// 获得Item配置表
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ItemStruct GetItemByID(int id)
    {
        return this.GetConfig<ItemConfig>().GetItemById(id);
    }

    public List<Vector3> GetTrapList(TrapEnum trapEnum)
    {
        return this.GetConfig<TrapConfig>().GetTrapList(trapEnum);
    }

    /// <summary>
    /// 获得buff配置表
    /// </summary>
    /// <param name="buffType"></param>
    /// <returns></returns>
    public BuffStruct GetBuffStruct(int buffType)
    {
        // The integer is cast straight to BuffType, so a value with no named member is passed on
        // unchanged.
        return this.GetBuffStruct((BuffType) buffType);
    }

    /// <summary>
    ///  获得buff配置表
    /// </summary>
    /// <param name="buffType"></param>
    /// <returns></returns>
    public BuffStruct GetBuffStruct(BuffType buffType)
    {
        return this.GetConfig<BuffConfig>().GetBuff(buffType);
    }

    public float GetDist(float raiod)
    {
        return this.GetConfig<DistConfig>().GetDist(raiod);
    }

    public NoviceStruct GetNovice(int id)
    {
        return this.GetConfig<NoviceConfig>().GetNovice(id);
    }

    public string GetNovicePicPath(int id)
    {
        return this.GetConfig<NoviceConfig>().GetPicPath(id);
    }

    public ChiefStruct GetChiefStructByID(int id)
    {
        return this.GetConfig<ChiefConfig>().GetChiefById(id);
    }


    private IEnumerator loadConfig(string path, System.Action<string> callback)
    {
        if (Application.platform == RuntimePlatform.Android && !GameConsts.IsLoadInStreamingAsset)
        {
            path = "file://" + path;
        }
        using (WWW www = new WWW(path))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                // The callback runs only on success. On an error the config receives nothing.
                callback(www.text);
            }
            else
            {
                Debug.LogError("read file error :" + path);
            }
        }
    }

    public T GetConfig<T>() where T : ConfigBase
    {
        if (this.mSystemConfig == null)
        {
            return null;
        }
        return this.mSystemConfig.GetConfig<T>();
    }
}
