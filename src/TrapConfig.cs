/*
 * Parses trap rows of 5 cells (id, TrapEnum name, x, y, z) into two lookups: trap records by id,
 * and positions grouped by trap type. Load starts at index 5, and each loop pass moves one row
 * forward, through the four i++ in the body plus the loop's own.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

//Trap 陷阱静态结构

public class TrapStruct
{
    public int id;
    public TrapEnum trapEnum;
    public float vectorX;
    public float vectorY;
    public float vectorZ;
}

public class TrapConfig : ConfigBase
{
    protected Dictionary<int, TrapStruct> trapDictionary = new Dictionary<int, TrapStruct>();
    //key:陷阱类型    value：该陷阱位置数组
    protected Dictionary<TrapEnum, List<Vector3>> trapDic = new Dictionary<TrapEnum, List<Vector3>>();

    public override bool Load(string allString)
    {
        singleLine = 5;
        string[] tArray = LoadFile(ref allString);
        for (int i = singleLine; i < tArray.Length; i++)
        {
            TrapStruct ts = new TrapStruct();
            ts.id = Convert.ToInt32(tArray[i]); i++;
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // TrapEnum member; a numeric string is also accepted.
            ts.trapEnum = (TrapEnum)Enum.Parse(typeof(TrapEnum), tArray[i]); i++;
            ts.vectorX = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            ts.vectorY = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture); i++;
            ts.vectorZ = Convert.ToSingle(tArray[i], CultureInfo.InvariantCulture);
            // A duplicate id is logged and the first record kept, but its position is still
            // appended below, so the per-type lists can hold more points than trapDictionary has
            // records.
            if (trapDictionary.ContainsKey(ts.id))
            {
                Debug.LogError("------TrapConfig Error :" + ts.id);
            }
            else
            {
                trapDictionary.Add(ts.id, ts);
            }

            //初始化信息到Dictionary<TrapEnum, List<Vector3>>
            if (!trapDic.ContainsKey(ts.trapEnum))
            {
                trapDic.Add(ts.trapEnum, new List<Vector3>());
            }
            trapDic[ts.trapEnum].Add(new Vector3(ts.vectorX, ts.vectorY, ts.vectorZ));
        }
        return true;
    }

    public TrapStruct GetTrapById(int id)
    {
        if (!trapDictionary.ContainsKey(id))
        {
            return null;
        }
        return trapDictionary[id];
    }

    public List<Vector3> GetTrapList(TrapEnum trapEnum)
    {
        // Unlike GetTrapById, this indexer throws KeyNotFoundException for a type with no rows;
        // the caller receives the stored list itself, so changes to it alter the config data.
        return trapDic[trapEnum];
    }

}
