// Stand-in for the TalkingData Game Analytics SDK (global classes): every call writes one line to standard output.
using System;
using System.Collections.Generic;
using System.Text;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Console.WriteLine("[TalkingData] OnStart appId=" + appId + " channel=" + channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        var sb = new StringBuilder("[TalkingData] OnEvent id=").Append(actionId);
        if (parameters != null)
        {
            foreach (KeyValuePair<string, object> kv in parameters)
            {
                sb.Append(' ').Append(kv.Key).Append('=').Append(kv.Value);
            }
        }
        Console.WriteLine(sb.ToString());
    }
}

public static class TDGAAccount
{
    /// <summary>
    /// The SDK's SetAccount returns a TDGAAccount for setting further account fields; this stub
    /// returns nothing.
    /// </summary>
    public static void SetAccount(string accountId)
    {
        Console.WriteLine("[TalkingData] SetAccount account=" + accountId);
    }
}
