/*
 * Keeps the battle roster. SetData builds it once from the room held by RoomProxy, marks the
 * player whose UserId matches UserProxy as local, and then clears the room. CreatePlayer adds AI
 * players later and spawns their entities. Players are kept in a dictionary for lookup by id and
 * in a list that SortScore reorders to assign Rank. A separate integer holds the PVE score, apart
 * from any player.
 */
using Config;
using AutoGen;

namespace FishRun
{
    using PureMVC.Patterns;
    using UnityEngine;
    using Framework;
    using System.Collections.Generic;

    public class BattleProxy : Proxy
    {
        public const string NAME = "BattleProxy";
        
        public BattleProxy()
            : base(NAME)
        {
        }

        private UserProxy _userProxy;
        /// <summary>
        /// Looked up on first use and cached for the proxy's lifetime.
        /// </summary>
        private UserProxy userProxy { get { if (_userProxy == null) { _userProxy = AppFacade.RetrieveProxy<UserProxy>(); } return _userProxy; } }

        private Dictionary<int, BattlePlayer> _allPlayer;
        private List<BattlePlayer> playerList;
        private int _localPlayerId;

        /// <summary>
        /// Does nothing once the roster exists, so later calls keep the first roster. RoomProxy
        /// must hold room data before the first call, because the room is cleared at the end.
        /// </summary>
        public void SetData()
        {
            if (_allPlayer == null)
            {
                _allPlayer = new Dictionary<int, BattlePlayer>();
                playerList = new List<BattlePlayer>();
                var roomProxy = AppFacade.RetrieveProxy<RoomProxy>();

                var playerCeil = 1000000;
                var players = roomProxy.GetPlayerList();

                foreach (var p in players)
                {
                    var isLocal = false;
                    if (userProxy.UserId == p.UserId)
                    {
                        _localPlayerId = p.UserId;
                        isLocal = true;
                    }
                    var player = new BattlePlayer(p.UserId, p.PlayerData, p.IsMaster, isLocal);
                    _allPlayer.Add(player.Id, player);
                    playerList.Add(player);
                }

                // Runs only when the room has no players. It then adds one AI player with id
                // 1000000, AI config 1 and data keyed 1000000 - 0 = 1000000.
                for (int index = players.Count; index < 1; index++)
                {
                    var p = DataFactory.CreatePlayer(1000000 - index);
                    var player = new BattlePlayer(playerCeil++, p, false, false, 1);
                    _allPlayer.Add(player.Id, player);
                    playerList.Add(player);
                }

                // The roster now holds the players, so RoomProxy empties its list, resets id and
                // size to -1, and drops its data.
                roomProxy.Clear();
            }
        }

        /// <summary>
        /// SetData must have run first, because this adds to the roster collections. An id already
        /// in the roster makes Dictionary.Add throw. Level is set before the entity is created from
        /// this player.
        /// </summary>
        public GameEntity CreatePlayer(int level, Vector3 pos, int key, int id, int AIconfig, string name = null)
        {
            var p = DataFactory.CreatePlayer(key, name);
            var player = new BattlePlayer(id, p, false, false, AIconfig);
            player.Level = level;
            _allPlayer.Add(player.Id, player);
            playerList.Add(player);
            return Singleton<Services>.Instance.CreatorService.CreatePlayer(player, pos);
        }

        public Dictionary<int, BattlePlayer> AllPlayer { get { return _allPlayer; } }

        public List<BattlePlayer> SortPlayers {
            get { return playerList; }
        }

        public int LocalPlayerId { get { return _localPlayerId; } }

        public BattlePlayer GetPlayer(int id)
        {
            BattlePlayer player = null;
            AllPlayer.TryGetValue(id, out player);
            return player;
        }

        public BattlePlayer GetLocalPlayer()
        {
            return GetPlayer(_localPlayerId);
        }

        /// <summary>
        /// Returns the first master in dictionary order, or null. GetAwayPlayer likewise returns
        /// the first non-master.
        /// </summary>
        public BattlePlayer GetHomePlayer()
        {
            foreach (var p in AllPlayer.Values)
            {
                if (p.IsMaster)
                {
                    return p;
                }
            }

            return null;
        }

        public BattlePlayer GetAwayPlayer()
        {
            foreach (var p in AllPlayer.Values)
            {
                if (!p.IsMaster)
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Rounds up, so 12.2 becomes 13. Unknown ids are ignored.
        /// </summary>
        public void SetScore(int playerId, float value)
        {
            var player = GetPlayer(playerId);
            if (player != null)
            {
                int playerMass  = Mathf.CeilToInt(value);    
                player.Score = Mathf.CeilToInt(playerMass);
            }
        }

        /// <summary>
        /// After sorting, ranks run from 1 in list order. The notification is sent only when at
        /// least one player exists.
        /// </summary>
        public void SortScore()
        {
            if (playerList.Count > 0) {
                if (playerList.Count > 1)
                {
                    playerList.Sort(Sort);
                }

                for (var i = 0; i < playerList.Count; i++)
                {
                    playerList[i].Rank = i + 1;
                }

                SendNotification("Battle.ScoreChange");
            }
        }

        /// <summary>
        /// Orders by score descending, then by id ascending. For example, players (id 5, 30), (id
        /// 2, 30) and (id 9, 40) come out as id 9, id 2, id 5, ranked 1 to 3.
        /// </summary>
        private int Sort(BattlePlayer player1, BattlePlayer player2)
        {
            if (player2.Score > player1.Score) { return 1; }
            if (player2.Score < player1.Score) { return -1; }
            if (player2.Id < player1.Id) { return 1; }
            if (player2.Id > player1.Id) { return -1; }
            return 0;
        }
        
        /// <summary>
        /// Adds to the PVE score and returns the new total without notifying; only ResetPVEScore
        /// broadcasts.
        /// </summary>
        public int PVEUpdateScore(int num)
        {
            _score += num;
            return _score;
        }
        
        public void SetPVEScore(int num)
        {
            _score = num;
        }

        public int GetPVEScore()
        {
            return _score;
        }

        public void ResetPVEScore() {
            SetPVEScore(0);
            AppFacade.SendNotification("Battle.UpdateScore", _score, null);
            return;
        }
        private int _score;
    }
}
