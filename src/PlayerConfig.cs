/*
 * Parses the player table into DPlayerStruct records keyed by playerID. Load sets singleLine, gets
 * the cell array from the base LoadFile, and reads one row of 43 consecutive cells per loop pass,
 * in a fixed order. GetPlayerStructById then returns the stored record, or null for an unknown ID.
 */
using UnityEngine;
using System; //获取类型信息
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One player row; PlayerConfig.Load fills the fields in declaration order, one cell each, from
/// playerID through AxedamageForNPC.
/// </summary>
public class DPlayerStruct
{
    public string playerID;                  //id
    public float modelH;                     //模型半径
    public float modelW;                     //模型宽
    public float angSpeed;                   //角速度（除的弧度）
    public float priSpeed;                   //初始速度
    public float priEnergy;                  //初始能量
    public int deathEnergy;                  //死亡能量
    public int maxEnergy;                    //最大能量

    public float priQuality;                 //初始质量
    public float energyReduce;               //能量持续器水的削减值（每秒）
    public float itemEnergy;                 //吃道具加能量
    public float counterEnergy;              //反击加能量
    public float trapEnergy;                 //翻车减能量
    public float killEnergy;                 //削减的能量
    public float midEnergy;                   //中度能量值
    public float midSpeed;                   //中度速度
    public float midQuality;                 //中度质量
    public float highEnergy;                  //高度能量值
    public float highSpeed;                  //高度速度
    public float highQuality;                //高度质量
    public float counterLK;                  //反击周期

    public float runawaySpeed;               //逃逸速度
    public float runawayTime;                //逃逸周期
    public float runawayStopTime;            //逃逸中断时间
    public float axeDis;                     //巨斧伤害半径--|由于dis用的是contain.SqrtMagnitude 所以平方要乘一下|
    public float axeAngle;                   //巨斧伤害角度
    public float chiefAxeAngle;              //至尊巨斧伤害角度
    public float axePercent;                 //巨斧百分比
    public float axeMana;                    //巨斧增加的能量
    public float axeUseCD;                   //巨斧自身CD
    public float chiefAxeUseCD;              //至尊巨斧使用的CD
    public float beAxeCD;                    //被斧CD
    public float chiefBeAxeCD;               //被至尊斧CD
    public float axeTriggerMana;             //使用技能的能量阀值
    public float axeRange;                   //有效范围
    public float chiefAxeRange;              //至尊斧的有效范围
    public float axeFarLimit;                //远距离范围
    public float chiefAxeFarLimit;           //至尊远距离范围
    public float axeNearLimit;               //近距离范围
    public float AxeAttackLowerLimit;        //能量阀值(低)
    public float AxeDelayTime;               //伤害延迟时间

    public List<string> RoundEffect;         //地上特效

    public float AxedamageForNPC;            //巨斧对非玩家的伤害7.31
}

/// <summary>
/// 玩家基本属性
/// </summary>
public class PlayerConfig : ConfigBase
{
    /// <summary>
    /// Keyed by the ID cell text exactly as LoadFile returns it; the default string comparer is
    /// case-sensitive, so lookups must match that text exactly.
    /// </summary>
    protected Dictionary<string, DPlayerStruct> playerDictionary = new Dictionary<string, DPlayerStruct>();

    public override bool Load(string allString)
    {
        // The loop starts at index 86, so the first 86 cells (two rows' worth at 43 cells per row)
        // are never read as records.
        singleLine = 86;
        string[] tArray = LoadFile(ref allString);
        // Each pass consumes one row: the 42 i++ inside the body plus the loop's own i++ move i
        // forward 43 cells. If the cell count after index 86 is not a multiple of 43, the last
        // partial row reads past the end and throws IndexOutOfRangeException.
        for (int i = singleLine; i < tArray.Length; i++)
        {
            DPlayerStruct mPlayerStruct = new DPlayerStruct();
            // The row's first cell is taken as the ID without conversion.
            mPlayerStruct.playerID = tArray[i]; i++;
            // Floats are parsed with the invariant culture, so the config must use '.' as the
            // decimal mark whatever the machine locale; a non-numeric cell throws FormatException.
            mPlayerStruct.modelH = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.modelW = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.angSpeed = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.priSpeed = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.priEnergy = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            // The two energy limits go through Convert.ToInt32, so a cell such as 10.5 throws
            // FormatException here.
            mPlayerStruct.deathEnergy = Convert.ToInt32(tArray[i]); i++;
            mPlayerStruct.maxEnergy = Convert.ToInt32(tArray[i]); i++;
            mPlayerStruct.priQuality = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.energyReduce = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.itemEnergy = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.counterEnergy = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.trapEnergy = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.killEnergy = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.midEnergy = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.midSpeed = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.midQuality = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.highEnergy = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.highSpeed = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.highQuality = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.counterLK = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;

            mPlayerStruct.runawaySpeed = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.runawayTime = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.runawayStopTime = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;

            // axeDis is stored squared, so it can be compared with squared distances without a
            // square root; a cell of 3 becomes 9.
            mPlayerStruct.axeDis = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); mPlayerStruct.axeDis *= mPlayerStruct.axeDis; i++;
            mPlayerStruct.axeAngle = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.chiefAxeAngle = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.axePercent = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.axeMana = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.axeUseCD = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.chiefAxeUseCD = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.beAxeCD = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.chiefBeAxeCD = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.axeTriggerMana = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.axeRange = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.chiefAxeRange = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.axeFarLimit = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.chiefAxeFarLimit = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.axeNearLimit = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.AxeAttackLowerLimit = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            mPlayerStruct.AxeDelayTime = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;

            // The effects cell is split by GetStringList; "a|b" yields ["a","b"], while a cell
            // with no '|' yields an empty list.
            mPlayerStruct.RoundEffect = GetStringList(tArray[i]); i++;
            // The last cell has no i++ because the loop header supplies the step to the next row.
            mPlayerStruct.AxedamageForNPC = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture);

            // For a duplicate ID the error is logged and the first record is kept; later rows with
            // that ID are discarded.
            if (playerDictionary.ContainsKey(mPlayerStruct.playerID))
            {
                Debug.LogError("------PlayerConfig Error :" + mPlayerStruct.playerID);
            }
            else
            {
                playerDictionary.Add(mPlayerStruct.playerID, mPlayerStruct);
            }
        }
        // Load returns true even when duplicates were logged; bad input surfaces as an exception,
        // never as a false result.
        return true;
    }

    public DPlayerStruct GetPlayerStructById(string playerID)
    {
        // An unknown ID returns null rather than throwing, so callers must check the result; a
        // null ID makes ContainsKey throw ArgumentNullException.
        if (!playerDictionary.ContainsKey(playerID))
        {
            return null;
        }
        return playerDictionary[playerID];
    }

    //获取一组string类型的内容
    private List<string> GetStringList(string param)
    {
        List<string> tList = new List<string>();
        // Without a '|' the input is not split at all, so a single effect name is dropped and the
        // result is an empty list.
        if (param.Contains("|"))
        {
            // Each part is trimmed, so "a | b" gives "a" and "b"; an empty part, as in "a||b",
            // stays in the list as "".
            string[] tInt = param.Trim().Split('|');
            for (int i = 0; i < tInt.Length; i++)
            {
                try
                {
                    tList.Add(tInt[i].Trim());
                }
                catch (Exception e)
                {
                    Debug.LogError(" To float error" + e);
                }
            }
        }
        return tList;
    }
}
