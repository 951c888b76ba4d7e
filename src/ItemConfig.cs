/*
 * Parses the item table into ItemStruct records keyed by Id, taking fourteen tokens per record
 * after two header rows. It serves lookups by id and also hands out the whole dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Config;


public class ItemStruct
{
    public int Id;
    public string Name;
    public string ModelName;
    public ItemType ItemType;
    public float RespawnTime;
    public int RespawnCount;
    public float LifeTime;
    public int StartCount;
    public int Count;
    public BuffType BuffType;
    public float FlashTime;
    public float Param1;
    public float Param2;
    public float Param3;
}


public class ItemConfig : ConfigBase
{
    protected Dictionary<int, ItemStruct> mapDictionary = new Dictionary<int, ItemStruct>();

    public override bool Load(string allString)
    {
        // Fourteen columns times two header rows.
        singleLine = 28;

        string[] contents = LoadFile(ref allString);

        ItemStruct info;

        int i = singleLine;
        while (i < contents.Length)
        {
            info = new ItemStruct();
            info.Id = Convert.ToInt32(contents[i++]);
            info.Name = contents[i++];
            info.ModelName = contents[i++];
            // ItemType and BuffType cells must hold enum names or numbers; Enum.Parse is
            // case-sensitive and throws otherwise, aborting the load.
            info.ItemType = (ItemType)Enum.Parse(typeof(ItemType), contents[i++]);
            info.RespawnTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            // Integer columns use Convert.ToInt32 with the current culture, so a decimal such as
            // "1.5" throws.
            info.RespawnCount = Convert.ToInt32(contents[i++]);
            info.LifeTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.StartCount = Convert.ToInt32(contents[i++]);
            info.Count = Convert.ToInt32(contents[i++]);
            info.BuffType = (BuffType)Enum.Parse(typeof(BuffType), contents[i++]);
            info.FlashTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.Param1 = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.Param2 = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.Param3 = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            // Duplicate ids are logged and the first row is kept.
            if (mapDictionary.ContainsKey(info.Id))
            {
                Debug.LogError("------MapConfig Error :" + info.Id);
            }
            else
            {
                mapDictionary.Add(info.Id, info);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null when the id is absent.
    /// </summary>
    public ItemStruct GetItemById(int id)
    {
        if (!mapDictionary.ContainsKey(id))
        {
            return null;
        }
        return mapDictionary[id];
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers affect every later lookup.
    /// </summary>
    public Dictionary<int, ItemStruct> ItemConfigs()
    {
        return mapDictionary;
    }

}
