/*
 * Reads the chief tuning table into ChiefStruct records keyed by id, skipping two header rows of
 * seven columns and then taking seven tokens per record; GetChiefById looks them up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ChiefStruct
{
    public int id;
    public float chiefTime;         //王持续时间
    public float chiefChangeEnergy; //每秒加多少能量
    public float noDamageTime;      //冲刺时间
    public float awardEnergy;       //撞击奖励
    public float changeChiefNoDamageTime; //夺取王无敌时间
    public float changeChiefRecoverEnergy;//夺取王恢复能量
}

public class ChiefConfig : ConfigBase
{
    protected Dictionary<int, ChiefStruct> chiefDictionary = new Dictionary<int, ChiefStruct>();

    public override bool Load(string allString)
    {
        // Seven columns times two header rows.
        singleLine = 14;

        string[] contents = LoadFile(ref allString);

        ChiefStruct info;

        int i = singleLine;
        // A token count that is not a whole number of seven-token records makes the indexing run
        // past the end and throw.
        while (i < contents.Length)
        {
            info = new ChiefStruct();

            // ToInt16 limits ids to -32768..32767 and throws OverflowException beyond that, though
            // the key is stored as int.
            info.id = Convert.ToInt16(contents[i++]);
            info.chiefTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.chiefChangeEnergy = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.noDamageTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.awardEnergy = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.changeChiefNoDamageTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.changeChiefRecoverEnergy = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);


            // Duplicate ids are logged and the first row wins.
            if (chiefDictionary.ContainsKey(info.id))
            {
                Debug.LogError("------Chief Error :" + info.id);
            }
            else
            {
                chiefDictionary.Add(info.id, info);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null when the id is absent.
    /// </summary>
    public ChiefStruct GetChiefById(int id)
    {
        if (chiefDictionary.ContainsKey(id))
        {
            return chiefDictionary[id];
        }
        return null;
    }
}
