/*
 * Parses a tab- and newline-separated buff table into BuffStruct records keyed by BuffType. Load
 * flattens the text into one token stream through ConfigBase.LoadFile, skips the header tokens,
 * then takes ten tokens per record in fixed column order. The two helpers split '|'-separated
 * cells into enum and float lists, and GetBuff returns the stored record or null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Config;

public class BuffStruct
{
    public BuffType BuffType;
    public string BuffName;
    public string Icon;
    public string Silder;
    public float Duration;
    public List<BuffType> ExcludeBuffType;
    public string BuffStartAnmi;
    public string BuffENdAnmi;
    public List<float> BuffParams;
    public string BuffEffect;
}

public class BuffConfig : ConfigBase
{
    protected Dictionary<BuffType, BuffStruct> buffDictionary = new Dictionary<BuffType, BuffStruct>();

    public override bool Load(string allString)
    {
        // Ten columns times two header rows. Every data cell must be non-empty, since LoadFile
        // drops empty tokens and a blank cell would shift all later columns.
        singleLine = 20;

        string[] contents = LoadFile(ref allString);

        BuffStruct info;

        int i = singleLine;
        // Each pass takes exactly ten tokens, so a truncated last row makes the indexing run past
        // the end and throw.
        while (i < contents.Length)
        {
            info = new BuffStruct();
            // Enum.Parse is case-sensitive and throws on an unknown name, which aborts the whole
            // load.
            info.BuffType = (BuffType)Enum.Parse(typeof(BuffType), contents[i++]);
            info.BuffName = contents[i++];
            info.Icon = contents[i++];
            info.Silder = contents[i++];
            info.Duration = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.ExcludeBuffType = GetBuffTypes(contents[i++]);
            info.BuffStartAnmi = contents[i++];
            info.BuffENdAnmi = contents[i++];
            info.BuffParams = GetBuffTParams(contents[i++]);
            info.BuffEffect = contents[i++];
            
            // A repeated BuffType is logged and the first record is kept.
            if (buffDictionary.ContainsKey(info.BuffType))
            {
                Debug.LogError("------MapConfig Error :" + info.BuffType);
            }
            else
            {
                buffDictionary.Add(info.BuffType, info);
            }
        }

        return true;
    }

    /// <summary>
    /// Turns a cell such as "A|B" into two enum entries when both are BuffType names. Pieces that
    /// fail to parse are logged and skipped, and null or empty input gives an empty list.
    /// </summary>
    List<BuffType> GetBuffTypes(string result)
    {
        List<BuffType> typeList = new List<BuffType>();
        if (string.IsNullOrEmpty(result))
            return typeList;

        // Only spaces are trimmed from the ends before splitting on '|'.
        string[] values = result.Trim(new char[] { ' ' }).Split('|');
        for (int i = 0; i < values.Length; i++)
        {
            try
            {
                BuffType tempType = (BuffType)Enum.Parse(typeof(BuffType), values[i]);
                typeList.Add(tempType);

            }
            catch (Exception e)
            {
                Debug.LogError(" ERROR : " + e.ToString());
            }
        }
        return typeList;
    }



    /// <summary>
    /// Splits the same way as GetBuffTypes but into floats with invariant culture, so "0.5|2" gives
    /// [0.5, 2] whatever the device locale. Bad pieces are logged and dropped.
    /// </summary>
    List<float> GetBuffTParams(string result)
    {
        List<float> paramList = new List<float>();
        if (string.IsNullOrEmpty(result))
            return paramList;

        string[] values = result.Trim(new char[] { ' ' }).Split('|');
        for (int i = 0; i < values.Length; i++)
        {

            try
            {
                float type = Convert.ToSingle(values[i], CultureInfo.InvariantCulture);
                paramList.Add(type);

            }
            catch (Exception e)
            {
                Debug.LogError(" ERROR : " + e.ToString());
            }
        }
        return paramList;

    }

    /// <summary>
    /// Returns null for a type with no row, so callers must check.
    /// </summary>
    public BuffStruct GetBuff(BuffType type)
    {
        if (buffDictionary.ContainsKey(type))
        {
            return buffDictionary[type];
        }
        return null;
    }

}
