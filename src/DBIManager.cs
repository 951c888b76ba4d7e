/*
 * Sends analytics events through TalkingData under a user identity that persists across sessions.
 * Init starts the SDK and loads or creates a hex ID kept in PlayerPrefs. It then registers the
 * account and builds _userID. DoAction puts _userID in front of every non-null event value and
 * also adds it as a "UserID" entry.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Framework.Utils;
using UnityEngine;


/// <summary>
/// BI 数据管理器
/// </summary>
public class DBIManager : MonoBehaviour
{
    private string _userID;

    /// <summary>
    /// 生成16进制字符串
    /// </summary>
    /// <returns></returns>
    public string GuidTo16String()
    {
        long i = 1;
        // Multiplies each GUID byte plus one into the running product, then subtracts the current
        // tick count and formats the result as lowercase hexadecimal.
        foreach (byte b in System.Guid.NewGuid().ToByteArray())
        {
            i *= ((int)b + 1);
        }
        return string.Format("{0:x}", i - System.DateTime.Now.Ticks);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // 一下是 talkingData 的方法配置
        // TalkingData平台应用ID
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "Android");

        string userId = string.Empty;
        // The ID is created once and then read back from PlayerPrefs, so the same account is
        // reported in later sessions.
        if (PlayerPrefs.HasKey(GameDefine.BI.UserGUID))
        {
            userId = PlayerPrefs.GetString(GameDefine.BI.UserGUID);
        }
        else
        {
            userId = this.GuidTo16String();
            PlayerPrefs.SetString(GameDefine.BI.UserGUID, userId);
        }
        TDGAAccount.SetAccount(userId + "|" + SystemInfo.deviceUniqueIdentifier);
        this._userID = DeviceUtil.DeviceId  +  "|" + userId + "|" + SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    /// <param name="key"> key 是对应 服务端 配置表的 参数名字，比如 "CharacterID"  </param>
    /// <param name="valueDic"></param>
    public void DoAction(string key, Dictionary<string, object> valueDic)
    {
        if (valueDic != null && valueDic.Count > 0)
        {
            // Keys are copied first so that values can be rewritten while looping.
            List<string> keyList = new List<string>(valueDic.Keys);
            for (int i = 0; i < keyList.Count; i++)
            {
                if (valueDic[keyList[i]] != null)
                {
                    valueDic[keyList[i]] = _userID + "&&&" + valueDic[keyList[i]];
                }
            }
        }

        if (valueDic == null)
        {
            valueDic = new Dictionary<string, object>();
        }
        // Add throws if the caller's dictionary already holds a "UserID" key. The caller's
        // dictionary is also changed in place.
        valueDic.Add("UserID", _userID);
        TalkingDataGA.OnEvent(key, valueDic);

    }
}
