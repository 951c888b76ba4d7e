/*
 * Reads a table of id-keyed global parameters, each with three raw string columns. Load keeps the
 * first column as text and also parses it, either into a float list when it holds '|'-separated
 * values or into a single float. GetTimeLine and GetTime read that list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GameGlobalConfig : ConfigBase
{
    public class GameGlobalStruct
    {
        public int id;
        public string param0;
        public string param1;
        public string param2;

        public List<float> param;
        /// <summary>
        /// Holds param0 parsed as one float only when param is empty; when there is a list it stays
        /// 0.
        /// </summary>
        public float param_0;



    }

    protected Dictionary<int, GameGlobalStruct> gameGlobalDictionary = new Dictionary<int, GameGlobalStruct>();

    public override bool Load(string allString)
    {
        // Four columns and a single header row.
        singleLine = 4;

        string[] contents = LoadFile(ref allString);

        GameGlobalStruct info;

        int i = singleLine;
        while (i < contents.Length)
        {
            info = new GameGlobalStruct();
            info.id = Convert.ToInt16(contents[i++]);
            info.param0 = contents[i++];
            info.param = GetParam(info.param0);
            // A single value like "3.5" yields an empty list, so param_0 becomes 3.5, while
            // "1|2|3" fills param and param_0 stays 0. A single non-numeric value throws and
            // aborts the load.
            if (info.param.Count <= 0)
            {
                info.param_0 = Convert.ToSingle(info.param0, CultureInfo.InvariantCulture);
            }
            info.param1 = contents[i++];
            info.param2 = contents[i++];

            if (gameGlobalDictionary.ContainsKey(info.id))
            {
                Debug.LogError("------GameGLobal Error :" + info.id);
            }
            else
            {
                gameGlobalDictionary.Add(info.id, info);
            }
        }
        return true;
    }

    List<float> GetParam(string param)
    {
        //多个参数用 | 分开
        List<float> paramList = new List<float>();
        // Without '|' the list stays empty.
        if (param.Contains("|"))
        {
            // Each piece is trimmed. An empty piece, such as the tail of "5|", fails to parse, is
            // logged and dropped, giving [5].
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

    public GameGlobalStruct GetGameGlobalById(int id)
    {
        GameGlobalStruct value;
        if (!gameGlobalDictionary.TryGetValue(id, out value))
        {
            return null;
        }

        return value;
    }

    public List<float> GetTimeLine(int id)
    {
        var result = GetGameGlobalById(id);
        if (result != null)
        {
            return result.param;
        }
        return null;
    }

    /// <summary>
    /// Returns -1 when the id is missing or index is past the end of the list; index must not be
    /// negative.
    /// </summary>
    public float GetTime(int id, int index)
    {
        var result = GetTimeLine(id);
        if (result != null && result.Count > index)
        {
            return result[index];
        }
        return -1;
    }
}
