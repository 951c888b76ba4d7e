// The stand-in game server: what it keeps in memory (users, rooms, match queue entries, battles) and their wire forms.
using System;
using System.Collections.Generic;
using System.Threading;
using AutoGen;
using Thrift.Protocol;

namespace GameServer
{
    /// <summary>Result values of the replies: the client treats 0 as success and anything else as failure.</summary>
    internal static class ResultCode
    {
        public const int Ok = 0;
        public const int NotLoggedIn = 1;
        public const int BadRequest = 2;
        public const int NotFound = 3;
        public const int Refused = 4;
        public const int NameTaken = 5;
        public const int RoomFull = 6;
        public const int WrongCode = 7;
        public const int NotReady = 8;
    }

    internal sealed class User
    {
        /// <summary>Model new users start with; the client treats 0 or less as 1 and bots use 2.</summary>
        public const int DefaultModelId = 1;

        public int Id;
        public string DeviceId;
        public string Phone;
        public string Name;
        public int ModelId = DefaultModelId;
        public List<int> Cards = new List<int> { DefaultModelId };
        public int Score;
        public bool IsNovice = true;
        public int LoginDays;
        public DateTime LastLoginDay;
        public int GameCount;
        private int _dailyScore;
        private DateTime _dailyScoreDay;

        /// <summary>The link the user is logged in on, or null while offline.</summary>
        public ClientConnection Connection;
        public Room Room;
        public MatchEntry Match;
        public Battle Battle;
        /// <summary>Set when a battle starts, cleared when the client asks for its room again (or leaves it).</summary>
        public bool AwayInBattle;

        public int TodayScore
        {
            get { return _dailyScoreDay == DateTime.Today ? _dailyScore : 0; }
        }

        public void CountLogin()
        {
            if (LastLoginDay != DateTime.Today)
            {
                LastLoginDay = DateTime.Today;
                LoginDays++;
            }
        }

        /// <summary>Adds a battle's award: the paragraph score never goes below 0; the day's race counts the award.</summary>
        public void AddScore(int award)
        {
            Score = Math.Max(0, Score + award);
            if (_dailyScoreDay != DateTime.Today)
            {
                _dailyScoreDay = DateTime.Today;
                _dailyScore = 0;
            }
            _dailyScore += award;
        }

        public void Send(TBase msg, bool log = true)
        {
            if (Connection != null)
            {
                Connection.Send(msg, log);
            }
        }

        public PlayerData ToPlayerData()
        {
            return new PlayerData
            {
                UserId = Id,
                PlayerName = Name,
                ModelId = ModelId,
                CardList = new List<int>(Cards),
                LoginDays = LoginDays,
                GameCount = GameCount,
            };
        }

        public UserData ToUserData()
        {
            return new UserData
            {
                UserId = Id,
                UserName = Name,
                ParagraphScore = Score,
                IsNovice = IsNovice,
                PlayerData = ToPlayerData(),
            };
        }

        public RankData ToRankData(int rank, int score)
        {
            return new RankData { UserId = Id, Rank = rank, Score = score, Name = Name, ModelId = ModelId };
        }
    }

    internal sealed class Room
    {
        public const int Size = 4;

        public int Id;
        /// <summary>In join order; the first is the master.</summary>
        public List<User> Members = new List<User>();
        public MatchEntry Match;

        public User Master
        {
            get { return Members.Count > 0 ? Members[0] : null; }
        }

        public RoomData ToRoomData()
        {
            var list = new List<RoomPlayerData>();
            foreach (User member in Members)
            {
                list.Add(new RoomPlayerData { UserId = member.Id, IsMaster = member == Master, PlayerData = member.ToPlayerData() });
            }
            return new RoomData { RoomId = Id, RoomSize = Size, PlayerList = list };
        }
    }

    /// <summary>A party waiting in the PVP queue: a room's members, or one player.</summary>
    internal sealed class MatchEntry
    {
        public User Leader;
        public Room Room;
        public List<User> Players = new List<User>();
    }

    internal sealed class Battle
    {
        public int Id;
        public BattleType Type;
        public int Seed;
        public List<User> Players = new List<User>();
        /// <summary>Party leaders, shown as masters in the battle's player list.</summary>
        public HashSet<User> Leaders = new HashSet<User>();
        public HashSet<User> Loaded = new HashSet<User>();
        public bool Started;
        public bool Ended;
        public int FrameIndex;
        /// <summary>Serialized FrameCommands received since the last frame was sent.</summary>
        public List<byte[]> Pending = new List<byte[]>();
        public Timer FrameTimer;
        public Dictionary<User, List<EndScoreData>> Reports = new Dictionary<User, List<EndScoreData>>();
        public Dictionary<int, SyncCheck> Syncs = new Dictionary<int, SyncCheck>();

        public RoomData ToRoomData()
        {
            var list = new List<RoomPlayerData>();
            foreach (User player in Players)
            {
                list.Add(new RoomPlayerData { UserId = player.Id, IsMaster = Leaders.Contains(player), PlayerData = player.ToPlayerData() });
            }
            return new RoomData { RoomId = Id, RoomSize = Players.Count, PlayerList = list };
        }
    }

    /// <summary>The first CSDataSync report for one frame, compared with the others' reports.</summary>
    internal sealed class SyncCheck
    {
        public List<int> Data;
        public HashSet<User> Reporters = new HashSet<User>();
        public bool Mismatch;
    }
}
