// The stand-in game server: request dispatch, sessions, logins, tokens, SMS codes, names, ranks and other account replies.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using AutoGen;
using Thrift.Protocol;

namespace GameServer
{
    /// <summary>
    /// All state, guarded by one lock. Every reply is computed from the request and this state.
    /// Handlers run on the connections' reader threads and the battles' frame timers.
    /// </summary>
    internal sealed partial class World
    {
        /// <summary>Tutorial and bot ids in the client are 100, 101, 110-113 and 1000000 up.</summary>
        private const int FirstUserId = 10001;
        private const int RankListSize = 50;
        private static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(5);
        // The client's own checks: ChangeNameMediator and RigisterMediator.
        private static readonly Regex NamePattern = new Regex("^[一-龥A-Za-z0-9_]+$");
        private const int NameMaxBytes = 12;
        private static readonly Regex PhonePattern = new Regex(@"^[1][3-9]\d{9}$");

        private readonly object _lock = new object();
        private readonly Random _random = new Random();
        private readonly List<User> _users = new List<User>();
        private readonly Dictionary<string, User> _byDevice = new Dictionary<string, User>();
        private readonly Dictionary<string, User> _byPhone = new Dictionary<string, User>();
        private readonly Dictionary<string, User> _byToken = new Dictionary<string, User>();
        private readonly Dictionary<string, KeyValuePair<string, DateTime>> _codes = new Dictionary<string, KeyValuePair<string, DateTime>>();
        private int _nextUserId = FirstUserId;

        public void Handle(ClientConnection c, TBase msg)
        {
            Log.Line("<- " + msg.GetType().Name + " from " + c.Id);
            lock (_lock)
            {
                try
                {
                    Dispatch(c, msg);
                }
                catch (Exception e)
                {
                    Log.Line("error in " + msg.GetType().Name + " from " + c.Id + ": " + e);
                }
            }
        }

        public void Disconnected(ClientConnection c)
        {
            lock (_lock)
            {
                if (c.User != null && c.User.Connection == c)
                {
                    Detach(c.User);
                }
                c.User = null;
            }
        }

        private void Dispatch(ClientConnection c, TBase msg)
        {
            User u = c.User;
            switch (msg)
            {
                case CSTourist m: Tourist(c, m); break;
                case CSTokenLogin m: TokenLogin(c, m); break;
                case CSLogin m: DeviceLogin(c, m); break;
                case CSVerificationCode m: VerificationCode(c, m); break;
                case CSPhoneRigister m: PhoneRegister(c, m); break;
                case CSLogout m: Logout(c, m); break;
                case CSPing m: c.Send(new SCPing { Tick = m.Tick }); break;
                case CSRename m: Rename(c, m); break;
                case CSGetRank _: GetRank(c); break;
                case CSGetDailyRaceRank _: GetDailyRaceRank(c); break;
                case CSGetSignInList _: c.Send(new SCGetSignInList { Result = u == null ? ResultCode.NotLoggedIn : ResultCode.Ok }); break;
                case CSModifyModel m: ModifyModel(c, m); break;
                case CSCompleteNovice m: CompleteNovice(c, m); break;
                case CSCreateRoom _: CreateRoom(c); break;
                case CSJoinRoom m: JoinRoom(c, m); break;
                case CSGetRoomList _: GetRoomList(c); break;
                case CSExitRoom _: ExitRoom(c); break;
                case CSReacquireRoomData _: ReacquireRoomData(c); break;
                case CSQuickMatch m: QuickMatch(c, m); break;
                case CSCancelMatch _: CancelMatch(c); break;
                case CSStartBattle _: StartBattleRequest(c); break;
                case CSResourceLoaded _: ResourceLoaded(c); break;
                case CSFrame m: Frame(c, m); break;
                case CSEndBattle m: EndBattle(c, m); break;
                case CSDataSync m: DataSync(c, m); break;
                case CSExitBattle _:
                    // Sent by ExitBattleCommand; it has no reply.
                    if (u != null)
                    {
                        LeaveBattle(u);
                    }
                    break;
                default:
                    Log.Line("no handler for " + msg.GetType().Name + ", ignored");
                    break;
            }
        }

        // ---- Sessions ----

        private User CreateUser()
        {
            var user = new User { Id = _nextUserId++ };
            user.Name = "Fish" + user.Id;
            _users.Add(user);
            return user;
        }

        private string IssueToken(User user)
        {
            string token = Guid.NewGuid().ToString("N");
            _byToken[token] = user;
            return token;
        }

        /// <summary>Logs the user in on this link. A user logged in elsewhere moves here; a different user on this link is logged out.</summary>
        private void Bind(ClientConnection c, User user)
        {
            if (c.User != null && c.User != user && c.User.Connection == c)
            {
                Detach(c.User);
            }
            if (user.Connection != null && user.Connection != c)
            {
                Log.Line("user " + user.Id + " moves from connection " + user.Connection.Id + " to " + c.Id);
                user.Connection.User = null;
            }
            user.Connection = c;
            c.User = user;
            user.CountLogin();
        }

        /// <summary>Takes the user out of matching, battle and room, and off its link.</summary>
        private void Detach(User user)
        {
            user.AwayInBattle = false;
            LeaveMatch(user);
            LeaveBattle(user);
            LeaveRoom(user);
            if (user.Connection != null)
            {
                user.Connection.User = null;
                user.Connection = null;
            }
        }

        // ---- Logins ----

        private void Tourist(ClientConnection c, CSTourist m)
        {
            if (string.IsNullOrEmpty(m.DeviceId))
            {
                c.Send(new SCTourist { Result = ResultCode.BadRequest });
                return;
            }
            User user;
            if (!_byDevice.TryGetValue(m.DeviceId, out user))
            {
                user = CreateUser();
                user.DeviceId = m.DeviceId;
                _byDevice[m.DeviceId] = user;
                Log.Line("new tourist user " + user.Id + " for device " + m.DeviceId);
            }
            Bind(c, user);
            c.Send(new SCTourist { Result = ResultCode.Ok, Token = IssueToken(user), UserData = user.ToUserData() });
        }

        private void TokenLogin(ClientConnection c, CSTokenLogin m)
        {
            User user;
            if (string.IsNullOrEmpty(m.Token) || !_byToken.TryGetValue(m.Token, out user))
            {
                c.Send(new SCTokenLogin { Result = ResultCode.NotFound });
                return;
            }
            Bind(c, user);
            c.Send(new SCTokenLogin { Result = ResultCode.Ok, UserData = user.ToUserData() });
        }

        /// <summary>Device login (CSLogin.Name is the device id): only a device that has registered before.</summary>
        private void DeviceLogin(ClientConnection c, CSLogin m)
        {
            User user;
            if (string.IsNullOrEmpty(m.Name) || !_byDevice.TryGetValue(m.Name, out user))
            {
                c.Send(new SCLogin { Result = ResultCode.NotFound });
                return;
            }
            Bind(c, user);
            c.Send(new SCLogin { Result = ResultCode.Ok, UserData = user.ToUserData() });
        }

        private void VerificationCode(ClientConnection c, CSVerificationCode m)
        {
            if (m.PhoneNumber == null || !PhonePattern.IsMatch(m.PhoneNumber))
            {
                c.Send(new SCVerificationCode { Result = ResultCode.BadRequest });
                return;
            }
            // The client accepts exactly 4 characters.
            string code = _random.Next(0, 10000).ToString("D4");
            _codes[m.PhoneNumber] = new KeyValuePair<string, DateTime>(code, DateTime.UtcNow + CodeLifetime);
            Log.Line("SMS to " + m.PhoneNumber + ": verification code " + code);
            c.Send(new SCVerificationCode { Result = ResultCode.Ok });
        }

        /// <summary>
        /// The phone's user logs in; a new phone takes over the device's tourist user if that has
        /// no phone yet, otherwise a new user is made. The code works once.
        /// </summary>
        private void PhoneRegister(ClientConnection c, CSPhoneRigister m)
        {
            KeyValuePair<string, DateTime> sent;
            if (m.PhoneNumber == null || !PhonePattern.IsMatch(m.PhoneNumber))
            {
                c.Send(new SCPhoneRigister { Result = ResultCode.BadRequest });
                return;
            }
            if (!_codes.TryGetValue(m.PhoneNumber, out sent) || sent.Value < DateTime.UtcNow)
            {
                _codes.Remove(m.PhoneNumber);
                c.Send(new SCPhoneRigister { Result = ResultCode.NotFound });
                return;
            }
            if (m.Verification != sent.Key)
            {
                c.Send(new SCPhoneRigister { Result = ResultCode.WrongCode });
                return;
            }
            _codes.Remove(m.PhoneNumber);

            User user;
            if (!_byPhone.TryGetValue(m.PhoneNumber, out user))
            {
                User deviceUser;
                if (!string.IsNullOrEmpty(m.DeviceId) && _byDevice.TryGetValue(m.DeviceId, out deviceUser) && deviceUser.Phone == null)
                {
                    user = deviceUser;
                }
                else
                {
                    user = CreateUser();
                }
                user.Phone = m.PhoneNumber;
                _byPhone[m.PhoneNumber] = user;
                Log.Line("phone " + m.PhoneNumber + " registered to user " + user.Id);
            }
            if (!string.IsNullOrEmpty(m.DeviceId))
            {
                user.DeviceId = m.DeviceId;
                _byDevice[m.DeviceId] = user;
            }
            Bind(c, user);
            c.Send(new SCPhoneRigister { Result = ResultCode.Ok, Token = IssueToken(user), UserData = user.ToUserData() });
        }

        /// <summary>Forgets the token and logs the link out. The token must be known and, if someone is logged in here, theirs.</summary>
        private void Logout(ClientConnection c, CSLogout m)
        {
            User user;
            if (string.IsNullOrEmpty(m.Token) || !_byToken.TryGetValue(m.Token, out user))
            {
                c.Send(new SCLogout { Result = ResultCode.NotFound });
                return;
            }
            if (c.User != null && c.User != user)
            {
                c.Send(new SCLogout { Result = ResultCode.Refused });
                return;
            }
            _byToken.Remove(m.Token);
            if (c.User != null)
            {
                Detach(c.User);
            }
            c.Send(new SCLogout { Result = ResultCode.Ok });
        }

        // ---- Profile ----

        private void Rename(ClientConnection c, CSRename m)
        {
            User user = c.User;
            int result = ResultCode.Ok;
            string name = m.Name;
            if (user == null)
            {
                result = ResultCode.NotLoggedIn;
            }
            else if (string.IsNullOrEmpty(name) || name == user.Name
                || Encoding.UTF8.GetByteCount(name) > NameMaxBytes || !NamePattern.IsMatch(name))
            {
                result = ResultCode.BadRequest;
            }
            else if (_users.Exists(other => other != user && string.Equals(other.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                result = ResultCode.NameTaken;
            }
            if (result != ResultCode.Ok)
            {
                c.Send(new SCRename { Result = result, Name = user == null ? null : user.Name });
                return;
            }
            user.Name = name;
            c.Send(new SCRename { Result = ResultCode.Ok, Name = name });
            if (user.Room != null)
            {
                SyncRoom(user.Room);
            }
        }

        /// <summary>Any model id from 1 up; the chosen model is stored and counted as owned.</summary>
        private void ModifyModel(ClientConnection c, CSModifyModel m)
        {
            User user = c.User;
            if (user == null || m.ModelId < 1)
            {
                c.Send(new SCModifyModel { Result = user == null ? ResultCode.NotLoggedIn : ResultCode.BadRequest, ModelId = user == null ? 0 : user.ModelId });
                return;
            }
            user.ModelId = m.ModelId;
            if (!user.Cards.Contains(m.ModelId))
            {
                user.Cards.Add(m.ModelId);
            }
            c.Send(new SCModifyModel { Result = ResultCode.Ok, ModelId = user.ModelId });
            if (user.Room != null)
            {
                SyncRoom(user.Room);
            }
        }

        private void CompleteNovice(ClientConnection c, CSCompleteNovice m)
        {
            User user = c.User;
            if (user != null)
            {
                user.IsNovice = !m.IsComplete;
            }
            c.Send(new SCCompleteNovice { IsComplete = user != null && !user.IsNovice });
        }

        // ---- Ranks ----

        /// <summary>All users by paragraph score (ties by id), ranks from 1.</summary>
        private void GetRank(ClientConnection c)
        {
            if (c.User == null)
            {
                c.Send(new SCGetRank { Result = ResultCode.NotLoggedIn, RankList = new List<RankData>() });
                return;
            }
            var sorted = new List<User>(_users);
            sorted.Sort((a, b) => a.Score != b.Score ? b.Score.CompareTo(a.Score) : a.Id.CompareTo(b.Id));
            var list = new List<RankData>();
            for (int i = 0; i < sorted.Count && i < RankListSize; i++)
            {
                list.Add(sorted[i].ToRankData(i + 1, sorted[i].Score));
            }
            c.Send(new SCGetRank { Result = ResultCode.Ok, RankList = list });
        }

        /// <summary>Users with a score from today's battles, by that score; SelfData only when the asker is ranked.</summary>
        private void GetDailyRaceRank(ClientConnection c)
        {
            if (c.User == null)
            {
                c.Send(new SCGetDailyRacedRank { Result = ResultCode.NotLoggedIn, RankList = new List<RankData>() });
                return;
            }
            var sorted = _users.FindAll(u => u.TodayScore > 0);
            sorted.Sort((a, b) => a.TodayScore != b.TodayScore ? b.TodayScore.CompareTo(a.TodayScore) : a.Id.CompareTo(b.Id));
            var list = new List<RankData>();
            RankData self = null;
            for (int i = 0; i < sorted.Count; i++)
            {
                RankData row = sorted[i].ToRankData(i + 1, sorted[i].TodayScore);
                if (i < RankListSize)
                {
                    list.Add(row);
                }
                if (sorted[i] == c.User)
                {
                    self = row;
                }
            }
            c.Send(new SCGetDailyRacedRank { Result = ResultCode.Ok, RankList = list, SelfData = self });
        }
    }
}
