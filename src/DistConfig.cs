/*
 * Maps a ratio in [0,1) to a distance using a table of ascending lower limits. Load records each
 * row's lower limit in file order and keys rows by that limit. GetDist binary-searches the limits
 * for the band that contains the ratio.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class DistStruct
{
    public int ID;
    public float LowerLimit;
    public float Dist;
}

public class DistConfig : ConfigBase
{
    protected Dictionary<float, DistStruct> distDictionary = new Dictionary<float, DistStruct>();
    /// <summary>
    /// Lower limits in row order; the binary search in GetDist needs them to be ascending in the
    /// file.
    /// </summary>
    List<float> radios = new List<float>();
    public override bool Load(string allString)
    {
        singleLine = 6;

        string[] contents = LoadFile(ref allString);

        DistStruct info;

        int i = singleLine;
        while (i < contents.Length)
        {
            info = new DistStruct();
            info.ID = Convert.ToInt32(contents[i++]);
            info.LowerLimit = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);
            // Added before the duplicate check, so a repeated limit still appears in this list.
            radios.Add(info.LowerLimit);
            info.Dist = Convert.ToSingle(contents[i++], CultureInfo.InvariantCulture);

            if (distDictionary.ContainsKey(info.LowerLimit))
            {
                Debug.LogError("------MapConfig Error :" + info.LowerLimit);
            }
            else
            {
                distDictionary.Add(info.LowerLimit, info);
            }
        }

        return true;
    }

    public float GetDist(float radio)
    {
        if (radios.Count <= 0)
        {
            return 0;
        }

        // Ratios of 1 or more, or negative ones, give 0.
        if (radio >= 1 || radio < 0)
        {
            return 0;
        }

        int low = 0;
        int high = radios.Count - 1;
        int index = -1;

        bool find = false;
        while (low <= high)
        {
            //middle index of the array
            index = (low + high) / 2;
            // Finds the last limit not above radio. With limits 0, 0.3, 0.6 and radio 0.45, the
            // search lands on index 1: 0.45 >= 0.3 and is below 0.6, so row 0.3's Dist is
            // returned.
            if (radio >= radios[index] && (index + 1 >= radios.Count || radio < radios[index + 1]))
            {
                find = true;
                break;
            }
            else if (radio >= radios[index])
            {
                low = index + 1;
            }
            else
            {
                high = index - 1;
            }
        }
        if (find)
        {
            return distDictionary[radios[index]].Dist;
        }
        else
        {
            // Reached when radio is below the first limit, e.g. 0.1 with limits starting at 0.2.
            return 0;
        }
    }

}
