/*
 用户定义信息携带的转换, 格式 float Vector2
*/
using System;
using System.Globalization;
using UnityEngine;

public class TelegramParser
{
    /// <summary>
    /// 将向量Vector2序列化成字符串
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static string SerializeFromVector2(Vector2 v)
    {
        // Invariant culture keeps a dot as the decimal mark, so the comma only separates x and y.
        // For example, (1.5, -2) gives "1.500000,-2.000000".
        return string.Format("{0},{1}", v.x.ToString("f6", CultureInfo.InvariantCulture), v.y.ToString("f6", CultureInfo.InvariantCulture));
    }
    /// <summary>
    /// 将字符串反序列化成向量Vector2
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static Vector2 DeserializeToVector2(string s)
    {
        // Fewer than two parts throws; extra parts are ignored.
        string[] argss = s.Split(',');
        Vector2 v = new Vector2(float.Parse(argss[0], CultureInfo.InvariantCulture), float.Parse(argss[1], CultureInfo.InvariantCulture));
        return v;
    }
}
