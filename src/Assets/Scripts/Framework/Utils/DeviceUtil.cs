/*
 * Builds the identifier string reported for this device: Unity's device unique identifier with a
 * prefix for the TapTap, 4399 or WanDou channel. When GameApp.Instance.isDebug is set, a random
 * five-digit suffix is also appended; it stays the same for the whole run.
 */
using System;
using FishRun;
using UnityEngine;

namespace Assets.Scripts.Framework.Utils
{
	/// <summary>
	/// 設備ユーティル
	/// </summary>
	public class DeviceUtil
	{
        private static string randomId;
        static DeviceUtil()
        { 
            // Drawn once in the static constructor, so every DeviceId read in the same run gets
            // the same suffix; Next's upper bound is exclusive, giving 10000 to 99998.
            randomId = new System.Random().Next(10000, 99999).ToString(); 
        }

        public static string DeviceId
        {
            get
            {
                if (GameApp.Instance.isDebug)
                {
                    return ChannelDeviceId + "_" + randomId;
                }
                else
                {
                    return ChannelDeviceId;
                }
            }
        }
    
        public static string ChannelDeviceId
		{
            get
            {
                switch (GameApp.Instance.channelType)
                {
                    case ChannelType.C_TapTap:
                        return "TapTap" + SystemInfo.deviceUniqueIdentifier;
                    case ChannelType.C_4399:
                        return "4399" + SystemInfo.deviceUniqueIdentifier;
                    case ChannelType.C_WanDou:
                        return "WanDou" + SystemInfo.deviceUniqueIdentifier;
                    // Channels without a case get the bare identifier with no prefix.
                    default:
                        return SystemInfo.deviceUniqueIdentifier;
                }
            }
        }
    }
}
