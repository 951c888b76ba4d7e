/*
 * Parses the NPC behaviour table into NpcStruct records keyed by npcID, taking forty-one tokens
 * per record after two header rows. Three cells are kept both as raw text and as parsed lists, and
 * two cells become string lists. The sync angle is converted from degrees to its cosine while
 * loading. GetNpcStructById serves the parsed records, and the private helpers split the
 * '|'-separated cells.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class NpcStruct
{
    public int npcID;
    /// <summary>
    /// Raw cell text; the parsed form is angSpeedList.
    /// </summary>
    public string angSpeed;
    public string priSpeed;
    public float priEnergy;                           //	敌对时吃球能量
    public float vision;
    public float npcVission;
    /// <summary>
    /// Raw cell text; the parsed form is countList.
    /// </summary>
    public string count;
    public float impactIncreese;
    public float impactReduce;
    public float stopTime;
    public float trapEnergy;                            //撞击陷阱扣除能量
    public float counterLK;
    public float counterRotateArg;
    public float counterEnergy;
    public float counterAngle;
    public float runawayTimeMax;
    public float runawayTimeMin;
    public float runawaySpeed;
    public float runawayTime;
    public float runawayStopTime;
    public float cruiseSpd;                             //	游弋速度
    public float runEnergyReduce;
    public float cruiseEnergyReduce;
    public float energyRecover;
    public float energyToRun;
    public float energyToCruise;
    public float npcColliderDis;
    public float NpcAccelerateDist;            //加速距离
    public float NPCAccelerateRadio;           //加速比率
    public float NPCEscapeAngle1;
    public float NPCEscapeAngle2;
    public float NPCSyncAngle;
    public float NPCEscapeTime;
    public float NPCReflactTime;
    public float AxeNPCMana;
    public float Repulsion;
    public int AvoidSameKind;
    public int SeekNum;
    /// <summary>
    /// Entries from a '|'-separated cell, with "0" entries turned into empty strings.
    /// </summary>
    public List<string> RoundEffects;
    public float NPCLimitMana;
    public List<string> HurtEffects;

    /// <summary>
    /// Empty when the raw cell has no '|', even if it holds one number.
    /// </summary>
    public List<float> angSpeedList;
    public List<float> priSpeedList;
    /// <summary>
    /// Filled through ToInt16, so each entry fits the short range.
    /// </summary>
    public List<int> countList;

}

public class NpcConfig : ConfigBase
{
    protected Dictionary<int, NpcStruct> npcDictionary = new Dictionary<int, NpcStruct>();

    public override bool Load(string allString)
    {
        // Forty-one columns times two header rows.
        singleLine = 82;

        string[] contents = LoadFile(ref allString);

        NpcStruct info;

        int i = singleLine;
        // Each pass takes exactly forty-one tokens, so a truncated last row makes the indexing
        // throw.
        while (i < contents.Length)
        {
            info = new NpcStruct();
            // ToInt16 limits ids to the short range and throws beyond it.
            info.npcID = Convert.ToInt16(contents[i++]);
            info.angSpeed = contents[i++];
            // A single value such as "2" gives an empty list; only a cell like "1|2" gives [1, 2],
            // which is why the raw string is kept as well.
            info.angSpeedList = GetFloatList(info.angSpeed);
            info.priSpeed = contents[i++];
            info.priSpeedList = GetFloatList(info.priSpeed);
            info.priEnergy = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.vision = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.npcVission = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.count = contents[i++];
            // Same rule as the speed lists: "3" yields an empty list and "2|4" yields [2, 4].
            info.countList = GetIntList(info.count);
            info.impactIncreese = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.impactReduce = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.stopTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.trapEnergy = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.counterLK = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.counterRotateArg = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.counterEnergy = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.counterAngle = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.runawayTimeMax = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.runawayTimeMin = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.runawaySpeed = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.runawayTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.runawayStopTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.cruiseSpd = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.runEnergyReduce = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.cruiseEnergyReduce = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.energyRecover = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.energyToRun = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.energyToCruise = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.npcColliderDis = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.NpcAccelerateDist = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.NPCAccelerateRadio = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.NPCEscapeAngle1 = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.NPCEscapeAngle2 = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.NPCSyncAngle = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            // Stored as the cosine of the configured degrees, so 60 becomes 0.5 and readers get a
            // cosine, not an angle.
            info.NPCSyncAngle = Mathf.Cos(info.NPCSyncAngle * Mathf.Deg2Rad);
            info.NPCEscapeTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.NPCReflactTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.AxeNPCMana = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.Repulsion = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.AvoidSameKind = Convert.ToInt32(contents[i++]);
            info.SeekNum = Convert.ToInt32(contents[i++]);
            // Split into names; a cell of "0" becomes a list holding one empty string.
            info.RoundEffects = GetStringList(contents[i++]);
            info.NPCLimitMana = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.HurtEffects = GetStringList(contents[i++]);

            // Duplicate ids are logged and the first row is kept.
            if (npcDictionary.ContainsKey(info.npcID))
            {
                Debug.LogError("------NpcConfig Error :" + info.npcID);
            }
            else
            {
                npcDictionary.Add(info.npcID, info);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null when the id is absent.
    /// </summary>
    public NpcStruct GetNpcStructById(int id)
    {
        if (!npcDictionary.ContainsKey(id))
        {
            return null;
        }
        return npcDictionary[id];
    }

    /// <summary>
    /// Trims each piece and parses it with invariant culture; unparsable pieces are logged and
    /// dropped.
    /// </summary>
    List<float> GetFloatList(string param)
    {
        //多个参数用 | 分开
        List<float> paramList = new List<float>();
        if (param.Contains("|"))
        {
            string[] values = param.Trim().Split('|');
            for (int i = 0; i < values.Length; i++)
            {
                try
                {
                    paramList.Add(Convert.ToSingle(values[i].Trim(), CultureInfo.InvariantCulture));
                }
                catch (Exception e)
                {
                    Debug.LogError(" To float error" + e.ToString());
                }
            }
        }
        return paramList;

    }

    List<int> GetIntList(string param)
    {
        //多个参数用 | 分开
        List<int> paramList = new List<int>();
        // Parses through ToInt16, so each piece must be a whole number within -32768..32767.
        if (param.Contains("|"))
        {
            string[] values = param.Trim().Split('|');
            for (int i = 0; i < values.Length; i++)
            {
                try
                {
                    paramList.Add(Convert.ToInt16(values[i].Trim()));
                }
                catch (Exception e)
                {
                    Debug.LogError(" To float error" + e.ToString());
                }
            }
        }
        return paramList;

    }

    List<string> GetStringList(string param)
    {
        //多个参数用 | 分开
        List<string> paramList = new List<string>();
        // Always splits, so a cell with no '|' becomes a one-element list.
        string[] values = param.Trim().Split('|');
        for (int i = 0; i < values.Length; i++)
        {
            try
            {
                // The "0" check runs on the untrimmed piece, so " 0" is kept and ends up as "0"
                // after trimming.
                var value = values[i].Equals("0") ? string.Empty : values[i];
                paramList.Add(value.Trim());
            }
            catch (Exception e)
            {
                Debug.LogError(" To float error" + e.ToString());
            }
        }

        return paramList;

    }
}
