// The stand-in game server: rooms and their sync pushes, quick match (PVE at once, PVP by pairing waiting parties) and cancel.
using System.Collections.Generic;
using AutoGen;
using FishRun;

namespace GameServer
{
    internal sealed partial class World
    {
        private const int FirstRoomId = 1001;
        /// <summary>A PVP battle needs this many players; parties wait in the queue until they add up to it.</summary>
        private const int MinPvpPlayers = 2;

        private readonly Dictionary<int, Room> _rooms = new Dictionary<int, Room>();
        private readonly List<MatchEntry> _queue = new List<MatchEntry>();
        private int _nextRoomId = FirstRoomId;

        // ---- Rooms ----

        private void CreateRoom(ClientConnection c)
        {
            User user = c.User;
            if (user == null || user.Match != null)
            {
                c.Send(new SCCreateRoom { Result = user == null ? ResultCode.NotLoggedIn : ResultCode.Refused });
                return;
            }
            LeaveRoom(user);
            var room = new Room { Id = _nextRoomId++ };
            room.Members.Add(user);
            user.Room = room;
            _rooms.Add(room.Id, room);
            c.Send(new SCCreateRoom { Result = ResultCode.Ok, RoomData = room.ToRoomData() });
            SyncRoom(room);
        }

        private void JoinRoom(ClientConnection c, CSJoinRoom m)
        {
            User user = c.User;
            Room room;
            int result = ResultCode.Ok;
            if (user == null)
            {
                result = ResultCode.NotLoggedIn;
            }
            else if (!_rooms.TryGetValue(m.Id, out room))
            {
                result = ResultCode.NotFound;
            }
            else if (room.Members.Contains(user))
            {
                c.Send(new SCJoinRoom { Result = ResultCode.Ok, RoomData = room.ToRoomData() });
                return;
            }
            else if (room.Members.Count >= Room.Size)
            {
                result = ResultCode.RoomFull;
            }
            else if (room.Match != null || user.Match != null)
            {
                result = ResultCode.Refused;
            }
            else
            {
                LeaveRoom(user);
                room.Members.Add(user);
                user.Room = room;
                c.Send(new SCJoinRoom { Result = ResultCode.Ok, RoomData = room.ToRoomData() });
                SyncRoom(room);
                return;
            }
            c.Send(new SCJoinRoom { Result = result });
        }

        private void GetRoomList(ClientConnection c)
        {
            var list = new List<RoomData>();
            if (c.User != null)
            {
                foreach (Room room in _rooms.Values)
                {
                    list.Add(room.ToRoomData());
                }
            }
            c.Send(new SCGetRoomList { RoomList = list });
        }

        /// <summary>Always succeeds (the client also sends it after a PVE game over, outside any room).</summary>
        private void ExitRoom(ClientConnection c)
        {
            c.Send(new SCExitRoom { Result = ResultCode.Ok });
            User user = c.User;
            if (user != null)
            {
                user.AwayInBattle = false;
                LeaveMatch(user);
                LeaveBattle(user);
                LeaveRoom(user);
            }
        }

        /// <summary>After a battle: the room the user is still in, or an empty room (the client then goes to the lobby).</summary>
        private void ReacquireRoomData(ClientConnection c)
        {
            User user = c.User;
            if (user == null)
            {
                c.Send(new SCReacquireRoomData { Result = ResultCode.NotLoggedIn });
                return;
            }
            user.AwayInBattle = false;
            LeaveBattle(user);
            RoomData data = user.Room != null
                ? user.Room.ToRoomData()
                : new RoomData { RoomId = -1, RoomSize = 0, PlayerList = new List<RoomPlayerData>() };
            c.Send(new SCReacquireRoomData { Result = ResultCode.Ok, RoomData = data });
        }

        /// <summary>
        /// A member leaving is synced to the others. The master leaving dissolves the room: members
        /// in the room screen get SCExitRoom, members still in a battle find out from
        /// CSReacquireRoomData (the client then shows its "master dissolved the room" alert).
        /// </summary>
        private void LeaveRoom(User user)
        {
            Room room = user.Room;
            if (room == null)
            {
                return;
            }
            if (room.Match != null)
            {
                CancelEntry(room.Match, user);
            }
            bool wasMaster = room.Master == user;
            room.Members.Remove(user);
            user.Room = null;
            if (wasMaster || room.Members.Count == 0)
            {
                _rooms.Remove(room.Id);
                foreach (User member in room.Members)
                {
                    member.Room = null;
                    if (!member.AwayInBattle)
                    {
                        member.Send(new SCExitRoom { Result = ResultCode.Ok });
                    }
                }
                room.Members.Clear();
                Log.Line("room " + room.Id + " dissolved");
            }
            else
            {
                SyncRoom(room);
            }
        }

        /// <summary>Pushes the room to every member that is in the room screen (not away in a battle).</summary>
        private void SyncRoom(Room room)
        {
            RoomData data = room.ToRoomData();
            foreach (User member in room.Members)
            {
                if (!member.AwayInBattle)
                {
                    member.Send(new SCSynRoomInfo { RoomData = data });
                }
            }
        }

        // ---- Matching ----

        /// <summary>
        /// Each player of a match gets SCQuickMatch without a room (matching), then SCQuickMatch
        /// with all players, then SCStartBattle. PVE matches the player alone at once. PVP takes
        /// the asker's whole room (only its master may ask; members still in a battle are listed
        /// in NotReadyPlayers) and waits until waiting parties add up to a battle.
        /// </summary>
        private void QuickMatch(ClientConnection c, CSQuickMatch m)
        {
            User user = c.User;
            BattleType type = m.BattleType;
            if (user == null || user.Match != null || (type != BattleType.Pve && type != BattleType.Pvp))
            {
                int result = user == null ? ResultCode.NotLoggedIn : user.Match != null ? ResultCode.Refused : ResultCode.BadRequest;
                c.Send(new SCQuickMatch { Result = result, BattleType = type });
                return;
            }
            LeaveBattle(user);

            if (type == BattleType.Pve)
            {
                user.Send(new SCQuickMatch { Result = ResultCode.Ok, BattleType = type });
                var solo = new MatchEntry { Leader = user };
                solo.Players.Add(user);
                StartBattle(BattleType.Pve, new List<MatchEntry> { solo });
                return;
            }

            var entry = new MatchEntry { Leader = user, Room = user.Room };
            if (user.Room != null)
            {
                if (user.Room.Master != user)
                {
                    c.Send(new SCQuickMatch { Result = ResultCode.Refused, BattleType = type });
                    return;
                }
                var notReady = new List<int>();
                foreach (User member in user.Room.Members)
                {
                    if (member != user && (member.AwayInBattle || member.Battle != null || member.Connection == null))
                    {
                        notReady.Add(member.Id);
                    }
                }
                if (notReady.Count > 0)
                {
                    c.Send(new SCQuickMatch { Result = ResultCode.NotReady, BattleType = type, NotReadyPlayers = notReady });
                    return;
                }
                entry.Players.AddRange(user.Room.Members);
                user.Room.Match = entry;
            }
            else
            {
                entry.Players.Add(user);
            }
            foreach (User player in entry.Players)
            {
                player.Match = entry;
                player.Send(new SCQuickMatch { Result = ResultCode.Ok, BattleType = type });
            }
            _queue.Add(entry);
            PairWaiting();
        }

        /// <summary>Starts battles from the queue in arrival order while waiting parties add up to enough players.</summary>
        private void PairWaiting()
        {
            List<MatchEntry> group;
            while ((group = FindGroup()) != null)
            {
                foreach (MatchEntry entry in group)
                {
                    _queue.Remove(entry);
                }
                StartBattle(BattleType.Pvp, group);
            }
        }

        /// <summary>The earliest party plus the next ones that fit until the group is big enough, or null.</summary>
        private List<MatchEntry> FindGroup()
        {
            for (int first = 0; first < _queue.Count; first++)
            {
                var group = new List<MatchEntry> { _queue[first] };
                int count = _queue[first].Players.Count;
                for (int i = first + 1; i < _queue.Count && count < MinPvpPlayers; i++)
                {
                    if (count + _queue[i].Players.Count <= GameConsts.PlayerCount)
                    {
                        group.Add(_queue[i]);
                        count += _queue[i].Players.Count;
                    }
                }
                if (count >= MinPvpPlayers)
                {
                    return group;
                }
            }
            return null;
        }

        private void CancelMatch(ClientConnection c)
        {
            User user = c.User;
            if (user == null || user.Match == null || user.Match.Leader != user)
            {
                int result = user == null ? ResultCode.NotLoggedIn : user.Match == null ? ResultCode.NotFound : ResultCode.Refused;
                c.Send(new SCCancelMatch { Result = result });
                return;
            }
            CancelEntry(user.Match, null);
        }

        /// <summary>When a waiting player leaves, the whole party stops matching.</summary>
        private void LeaveMatch(User user)
        {
            if (user.Match != null)
            {
                CancelEntry(user.Match, user);
            }
        }

        /// <summary>Takes a party out of the queue and tells its players (except the one leaving) that matching was cancelled.</summary>
        private void CancelEntry(MatchEntry entry, User leaving)
        {
            _queue.Remove(entry);
            if (entry.Room != null && entry.Room.Match == entry)
            {
                entry.Room.Match = null;
            }
            foreach (User player in entry.Players)
            {
                player.Match = null;
                if (player != leaving)
                {
                    player.Send(new SCCancelMatch { Result = ResultCode.Ok });
                }
            }
        }
    }
}
