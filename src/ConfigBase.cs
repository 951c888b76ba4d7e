/*
 * Base for table configs: subclasses set singleLine to their header token count and parse the
 * token list LoadFile returns.
 */
using UnityEngine;

public abstract class ConfigBase
{
    public abstract bool Load(string allString);
    char[] specialCharacters = new char[] { '\n', '\r', '\t' };
    protected int singleLine = -1;
    /// <summary>
    /// 加载文件并初始化的方法
    /// </summary>
    public string[] LoadFile(ref string allString)
    {
        // Splits on newline, carriage return and tab, discarding empties, so "a\tb\r\nc" becomes
        // [a, b, c] and row boundaries vanish.
        string[] contents = allString.Split(specialCharacters, System.StringSplitOptions.RemoveEmptyEntries);

        return contents;
    }
}
