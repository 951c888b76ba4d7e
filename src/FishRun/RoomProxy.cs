/*
 * Holds the current room in the proxy's Data and answers who is in it. Reading the room gives any
 * listed player without PlayerData a generated entry, so callers get player data for each one.
 * FilterMatchData records which players a match added to an existing room before replacing it, and
 * RemoveMatchPlayer later takes those players out. Clear resets the room and drops it once the
 * battle has taken its players.
 */
namespace FishRun
{
    using System.Collections.Generic;
    using PureMVC.Patterns;
    using AutoGen;
    using UnityEngine;
    using Framework;
    using FishRun.Protocol;
    using Protocol;
    using Config;

    public class RoomProxy : Proxy
    {
        public new const string NAME = "RoomProxy";

        public RoomProxy()
            : base(NAME)
        {
        }

        /// <summary>
        /// Runs on every read. A generated entry is stored on the player, so its random name stays
        /// the same on later reads.
        /// </summary>
        private RoomData roomData
        {
            get {
                RoomData r = Data as RoomData;
                if (r != null && r.PlayerList != null)
                {
                    foreach (var rp in r.PlayerList)
                    {
                        if (rp.PlayerData == null)
                        {
                            rp.PlayerData = DataFactory.CreatePlayer(rp.UserId);
                        }
                    }
                }
                return r;
            }
        }

        private UserProxy _userProxy;
        private UserProxy userProxy { get { if (_userProxy == null) { _userProxy = AppFacade.RetrieveProxy<UserProxy>();} return _userProxy; } }

        public int RoomId { get { return roomData.RoomId; } }
        public int RoomSize { get { return roomData.RoomSize; } }

        private List<RoomPlayerData> matchData = new List<RoomPlayerData>();
        private MatchType matchType;

        public MatchType MatchT
        {
            get { return matchType; }
            set {
                matchType = value;
            } 
        }

        private bool selfIsMatch;
        public bool SelfIsMatch { get { return selfIsMatch;} }

        /// <summary>
        /// Stores the room even when it is null; the checks only choose which line to log.
        /// </summary>
        public void SetRoomData(RoomData data)
        {
            if (data == null || data.PlayerList == null)
            {
                Debug.Log("RoomData is null");
            }
            else
            {
                Debug.Log("roomData playerCount:"+data.PlayerList.Count);
            }

            m_data = data;
        }

        /// <summary>
        /// A held room means the match started from it, so the mode is InRoom. The newcomers are
        /// found by id while the old room is still held, which is why this runs before SetRoomData.
        /// With no room held, the mode is Match and there is nothing to remove later.
        /// </summary>
        public void FilterMatchData(RoomData data)
        {
            if (roomData == null || roomData.PlayerList == null)
            {
                matchType = MatchType.Match;
                matchData.Clear();
            }
            else
            {
                matchType = MatchType.InRoom;
                // Matching from a room adds the players that the held room lacks.
                matchData = data.PlayerList.FindAll(p => GetPlayerDataById(p.UserId) == null);
            }
            SetRoomData(data);
        }

        public RoomPlayerData GetLocalPlayer()
        {
            return GetPlayerDataById(userProxy.UserId);
        }

        /// <summary>
        /// False when the local user is not in the room.
        /// </summary>
        public bool isMaster()
        {
            if (GetLocalPlayer() == null) return false;
            return GetLocalPlayer().IsMaster;
        }

        public bool inRoom {
            get {
                return GetLocalPlayer() != null;
            }
        }
        
        public RoomPlayerData GetPlayerDataById(int id)
        {
            if (roomData == null || roomData.PlayerList == null)
            {
                return null;
            }
            foreach (var player in roomData.PlayerList)
            {
                if (player.UserId == id)
                {
                    return player;
                }
            }
            return null;
        }

        public List<RoomPlayerData> GetPlayerList()
        {
            return roomData.PlayerList;
        }
        
        /// <summary>
        /// Needs a held room with a player list. The list is emptied in place before Data is
        /// dropped, so other references to that same list object also see it empty.
        /// </summary>
        public void Clear()
        {
            roomData.PlayerList.Clear();
            roomData.RoomId = -1;
            roomData.RoomSize = -1;
            Data = null;
        }

        /// <summary>
        /// Takes the players that the last match added to the room back out of it.
        /// </summary>
        public void RemoveMatchPlayer()
        {
            // Removal is by reference. It works because matchData holds the same objects as the
            // list that SetRoomData stored. Entries from a room that has since been replaced are
            // not found.
            for (int i = 0; i < matchData.Count; i++)
            {
                roomData.PlayerList.Remove(matchData[i]);
            }

            matchData.Clear();
        }
    }
}
