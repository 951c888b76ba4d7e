/*
 * Builds default client-side data. A player gets model 2, an empty card list, and either the given
 * name or a random one from the config's AI names. The other builders make a room with one player
 * and a user with id 1.
 */
using AutoGen;

namespace FishRun
{
    using System.Collections.Generic;
    using UnityEngine;
    using Framework;
    using Config;
    using Protocol;

    public static class DataFactory
    {
        public static PlayerData CreatePlayer(int userId, string Name = null)
        {
            var p = new PlayerData();
            p.UserId = userId;
            p.CardList = new List<int>();
            p.ModelId = 2;
            p.PlayerName = string.IsNullOrEmpty(Name) ? GetRandomName() : Name;
            return p;
        }

        /// <summary>
        /// The room holds only the local user, as master. Without a name, PlayerData is left as it
        /// is, and RoomProxy later fills a missing one with a randomly named player.
        /// </summary>
        public static RoomData CreateRoom(string newbiePlayerName = null)
        {
            var r = new RoomData();
            r.PlayerList = new List<RoomPlayerData>();
            var p1 = new RoomPlayerData();
            p1.IsMaster = true;
            var up = AppFacade.RetrieveProxy<UserProxy>();
            p1.UserId = up.UserId;
            if (!string.IsNullOrEmpty(newbiePlayerName))
            {
                if (p1.PlayerData == null)
                {
                    p1.PlayerData = CreatePlayer(up.UserId, newbiePlayerName);
                }
                else
                {
                    p1.PlayerData.PlayerName = newbiePlayerName;
                }
            }

            r.PlayerList.Add(p1);
            return r;
        }

        public static UserData CreateUser() { return new UserData { UserId = 1 }; }

        /// <summary>
        /// The index comes from RandomHelper.Range(0, names.Count).
        /// </summary>
        public static string GetRandomName()
        {
            List<string> names = Singleton<ConfigManager>.Instance.GetAINames();
            var ran = RandomHelper.Range(0, names.Count);
            return names[ran];
        }
    }
}
