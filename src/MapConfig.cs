/*
 * Parses per-scene map, camera, trap, energy item and turbo settings into MapStruct records keyed
 * by scene id. Load skips two header rows of 23 columns, then reads 23 tokens per record in the
 * order the fields are declared. GetMapById returns a record, or null for an unknown scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MapStruct
{
    /// <summary>
    /// Text key, compared case-sensitively by the dictionary.
    /// </summary>
    public string sceneId;
    public float sceneL;
    public float sceneW;
    public float camY;
    public float camZ;
    public float camAngle;
    public float nearFOV;
    public float farFOV;
    public int trapNum;
    public float trapL;
    public float trapW;
    public float trapDelayTime;
    public float trapRebornTime;
    public int energyItemNum;
    public int energyItemDeathTime;
    public int energyItemRefreshTime;
    public int TurboMana;
    public int TurboConsumeMana;
    public float TurboSpeed;
    public float TurboCD;
    public float TurboKeepTime;
    public float SpeedUp;
    public float TurboRatio;
}

public class MapConfig : ConfigBase
{
    protected Dictionary<string, MapStruct> mapDictionary = new Dictionary<string, MapStruct>();

    public override bool Load(string allString)
    {
        // 23 columns times two header rows; with a single header row, every record would be
        // misaligned.
        singleLine = 46;

        // Tabs and line breaks are both separators, so a cell may contain neither and may not be
        // blank.
        string[] contents = LoadFile(ref allString);

        MapStruct info;

        int i = singleLine;
        // Each pass takes exactly 23 tokens, so a truncated last row makes the indexing throw.
        while (i < contents.Length)
        {
            info = new MapStruct();
            // Kept as the raw token, so surrounding spaces become part of the key.
            info.sceneId = contents[i++];
            info.sceneL = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.sceneW = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.camY = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.camZ = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.camAngle = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.nearFOV = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.farFOV = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            // Integer columns go through Convert.ToInt32, which rejects decimal text such as "2.0"
            // with a FormatException.
            info.trapNum = Convert.ToInt32(contents[i++]);
            info.trapL = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.trapW = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.trapDelayTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.trapRebornTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.energyItemNum = Convert.ToInt32(contents[i++]);
            info.energyItemDeathTime = Convert.ToInt32(contents[i++]);
            info.energyItemRefreshTime = Convert.ToInt32(contents[i++]);
            info.TurboMana = Convert.ToInt32(contents[i++]);
            info.TurboConsumeMana = Convert.ToInt32(contents[i++]);
            info.TurboSpeed = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.TurboCD = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.TurboKeepTime = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.SpeedUp = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            info.TurboRatio = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);

            // A repeated scene id is logged and the first row is kept.
            if (mapDictionary.ContainsKey(info.sceneId))
            {
                Debug.LogError("------MapConfig Error :" + info.sceneId);
            }
            else
            {
                mapDictionary.Add(info.sceneId, info);
            }
        }
        return true;
    }

    public MapStruct GetMapById(string sceneId)
    {
        if (!mapDictionary.ContainsKey(sceneId))
        {
            return null;
        }
        return mapDictionary[sceneId];
    }
}
