/*
 * Reads a three-column table of steps, each with a picture path and the id of the next step, keyed
 * by id; GetPicPath turns an id into its path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoviceStruct
{
    public int   Id;
    public string PicPath;
    public int NextId;
}

public class NoviceConfig : ConfigBase
{
    protected Dictionary<int, NoviceStruct> noviceDictionary = new Dictionary<int, NoviceStruct>();

    public override bool Load(string allString)
    {
        // Three columns times two header rows.
        singleLine = 6;

        string[] contents = LoadFile(ref allString);

        NoviceStruct info;

        int i = singleLine;
        while (i < contents.Length)
        {
            info = new NoviceStruct();
            info.Id = Convert.ToInt32(contents[i++]);
            info.PicPath = contents[i++];
            info.NextId = Convert.ToInt32(contents[i++]);
            // Duplicate ids are logged and the first row is kept.
            if (noviceDictionary.ContainsKey(info.Id))
            {
                Debug.LogError("------NoviceConfig Error :" + info.Id);
            }
            else
            {
                noviceDictionary.Add(info.Id, info);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null when the id is absent.
    /// </summary>
    public NoviceStruct GetNovice(int id)
    {
        NoviceStruct info = null;
        if (noviceDictionary.TryGetValue(id, out info))
        {
            return info;
        }
        return null;
    }

    /// <summary>
    /// Returns an empty string rather than null for an unknown id.
    /// </summary>
    public string GetPicPath(int id)
    {
        NoviceStruct info = GetNovice(id);
        if (info != null)
        {
            return info.PicPath;
        }
        return string.Empty;
    }
}
