// The stand-in game server: battles: start with a seed, resource loading, PVP frame relay every 80 ms, data sync checks and the end with scores (reported, or at the battle's time).
using System;
using System.Collections.Generic;
using System.Threading;
using AutoGen;

namespace GameServer
{
    internal sealed partial class World
    {
        /// <summary>One lockstep turn of the client (4 steps of 0.02 s), the same period as its local server.</summary>
        private const int FramePeriodMs = 80;

        /// <summary>
        /// A PVP battle's length in frames: the client's battle time (GameGlobalConfig 823, 180 s). No
        /// client sends CSEndBattle, so the server ends the battle by this clock, one frame before the
        /// client's own time-out would.
        /// </summary>
        private const int BattleFrames = 180 * 1000 / FramePeriodMs - 1;

        private readonly Dictionary<int, Battle> _battles = new Dictionary<int, Battle>();
        private int _nextBattleId = 1;

        public void StopAllBattles()
        {
            lock (_lock)
            {
                foreach (Battle battle in new List<Battle>(_battles.Values))
                {
                    StopBattle(battle);
                }
            }
        }

        /// <summary>Sends every player the match (all players, same order for all) and the seed.</summary>
        private void StartBattle(BattleType type, List<MatchEntry> parties)
        {
            var battle = new Battle { Id = _nextBattleId++, Type = type, Seed = _random.Next(1, int.MaxValue) };
            foreach (MatchEntry party in parties)
            {
                battle.Leaders.Add(party.Leader);
                battle.Players.AddRange(party.Players);
                if (party.Room != null && party.Room.Match == party)
                {
                    party.Room.Match = null;
                }
            }
            _battles.Add(battle.Id, battle);
            RoomData roster = battle.ToRoomData();
            var ids = new List<string>();
            foreach (User player in battle.Players)
            {
                player.Match = null;
                player.Battle = battle;
                player.AwayInBattle = true;
                ids.Add(player.Id.ToString());
            }
            Log.Line("battle " + battle.Id + " (" + type + ") seed " + battle.Seed + ", players " + string.Join(",", ids));
            foreach (User player in battle.Players)
            {
                player.Send(new SCQuickMatch { Result = ResultCode.Ok, BattleType = type, RoomData = roster });
                player.Send(new SCStartBattle { Seed = battle.Seed });
            }
        }

        /// <summary>Only sent by the client's local server path; over TCP it repeats the seed of a battle not yet loaded.</summary>
        private void StartBattleRequest(ClientConnection c)
        {
            Battle battle = c.User == null ? null : c.User.Battle;
            if (battle != null && !battle.Started)
            {
                c.Send(new SCStartBattle { Seed = battle.Seed });
            }
        }

        /// <summary>PVE: answered at once (the client's local server makes the frames). PVP: once every player has loaded, all get the reply and the frames start.</summary>
        private void ResourceLoaded(ClientConnection c)
        {
            Battle battle = c.User == null ? null : c.User.Battle;
            if (battle == null)
            {
                Log.Line("resource loaded from " + c.Id + " outside a battle, ignored");
                return;
            }
            battle.Loaded.Add(c.User);
            if (battle.Type == BattleType.Pve)
            {
                battle.Started = true;
                c.Send(new SCResourceLoaded());
                return;
            }
            TryBegin(battle);
        }

        private void TryBegin(Battle battle)
        {
            if (battle.Started || battle.Type != BattleType.Pvp || battle.Loaded.Count < battle.Players.Count)
            {
                return;
            }
            battle.Started = true;
            foreach (User player in battle.Players)
            {
                player.Send(new SCResourceLoaded());
            }
            battle.FrameTimer = new Timer(_ => Tick(battle), null, FramePeriodMs, FramePeriodMs);
            Log.Line("battle " + battle.Id + " frames start");
        }

        private void Frame(ClientConnection c, CSFrame m)
        {
            Battle battle = c.User == null ? null : c.User.Battle;
            if (battle == null || battle.Type != BattleType.Pvp || !battle.Started)
            {
                Log.Line("frame input from " + c.Id + " outside a running PVP battle, dropped");
                return;
            }
            if (m.IntpuFrame != null && m.IntpuFrame.CommandList != null)
            {
                battle.Pending.AddRange(m.IntpuFrame.CommandList);
            }
        }

        /// <summary>
        /// Every 80 ms: one frame with the next index and every input received since the last one
        /// (null when there was none, like the client's local server). Only frames with input are
        /// logged.
        /// </summary>
        private void Tick(Battle battle)
        {
            lock (_lock)
            {
                if (battle.Ended)
                {
                    return;
                }
                var frame = new FrameData { FrameIndex = battle.FrameIndex++ };
                int commands = battle.Pending.Count;
                if (commands > 0)
                {
                    frame.CommandList = battle.Pending;
                    battle.Pending = new List<byte[]>();
                    Log.Line("-> SCFrame " + frame.FrameIndex + " with " + commands + " commands to battle " + battle.Id);
                }
                var msg = new SCFrame { FrameData = new List<FrameData> { frame } };
                foreach (User player in battle.Players)
                {
                    player.Send(msg, false);
                }
                if (battle.FrameIndex >= BattleFrames)
                {
                    EndByTime(battle);
                }
            }
        }

        /// <summary>The battle's time is up: every player gets the result, with no award, as no client reported its scores.</summary>
        private void EndByTime(Battle battle)
        {
            var scores = new List<EndScoreData>();
            foreach (User player in battle.Players)
            {
                scores.Add(new EndScoreData { Userid = player.Id, Score = 0 });
                player.GameCount++;
            }
            Log.Line("battle " + battle.Id + " time is up");
            var msg = new SCEndBattle { ScoreData = scores };
            foreach (User player in battle.Players)
            {
                player.Send(msg);
                player.Battle = null;
            }
            StopBattle(battle);
        }

        /// <summary>Compares the players' state reports per frame; a difference sends SCDataSyncError to all players once.</summary>
        private void DataSync(ClientConnection c, CSDataSync m)
        {
            Battle battle = c.User == null ? null : c.User.Battle;
            if (battle == null || battle.Type != BattleType.Pvp)
            {
                return;
            }
            List<int> data = m.Data ?? new List<int>();
            SyncCheck check;
            if (!battle.Syncs.TryGetValue(m.FrameIndex, out check))
            {
                check = new SyncCheck { Data = data };
                battle.Syncs.Add(m.FrameIndex, check);
            }
            else if (!check.Mismatch && !SameData(check.Data, data))
            {
                check.Mismatch = true;
                Log.Line("battle " + battle.Id + " out of sync at frame " + m.FrameIndex);
                foreach (User player in battle.Players)
                {
                    player.Send(new SCDataSyncError { FrameIndex = m.FrameIndex });
                }
            }
            check.Reporters.Add(c.User);
            if (check.Reporters.Count >= battle.Players.Count)
            {
                battle.Syncs.Remove(m.FrameIndex);
            }
        }

        private static bool SameData(List<int> a, List<int> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The battle ends once every player still in it has reported its scores.</summary>
        private void EndBattle(ClientConnection c, CSEndBattle m)
        {
            List<EndScoreData> reported = m.ScoreData ?? new List<EndScoreData>();
            Battle battle = c.User == null ? null : c.User.Battle;
            if (battle == null)
            {
                // Nothing to credit: the scores go back as they came.
                c.Send(new SCEndBattle { ScoreData = reported });
                return;
            }
            battle.Reports[c.User] = reported;
            TryFinish(battle);
        }

        private void TryFinish(Battle battle)
        {
            if (battle.Reports.Count == 0 || battle.Reports.Count < battle.Players.Count)
            {
                return;
            }
            // Each player's score comes from its own report; entries for others (bots, players who
            // left) from the first report that has them.
            var merged = new List<EndScoreData>();
            var byId = new Dictionary<int, EndScoreData>();
            foreach (User player in battle.Players)
            {
                EndScoreData own = battle.Reports[player].Find(e => e != null && e.Userid == player.Id);
                if (own != null)
                {
                    byId[player.Id] = own;
                    merged.Add(own);
                }
            }
            foreach (User player in battle.Players)
            {
                foreach (EndScoreData entry in battle.Reports[player])
                {
                    if (entry != null && !byId.ContainsKey(entry.Userid))
                    {
                        byId[entry.Userid] = entry;
                        merged.Add(entry);
                    }
                }
            }
            foreach (User player in battle.Players)
            {
                EndScoreData own;
                if (byId.TryGetValue(player.Id, out own) && battle.Reports[player].Contains(own))
                {
                    player.AddScore(own.Score);
                }
                player.GameCount++;
            }
            Log.Line("battle " + battle.Id + " ended, " + merged.Count + " scores");
            var msg = new SCEndBattle { ScoreData = merged };
            foreach (User player in battle.Players)
            {
                player.Send(msg);
                player.Battle = null;
            }
            StopBattle(battle);
        }

        /// <summary>A player leaving may complete the loading or the score reports of the others.</summary>
        private void LeaveBattle(User user)
        {
            Battle battle = user.Battle;
            if (battle == null)
            {
                return;
            }
            user.Battle = null;
            battle.Players.Remove(user);
            battle.Loaded.Remove(user);
            battle.Reports.Remove(user);
            if (battle.Players.Count == 0)
            {
                StopBattle(battle);
                return;
            }
            TryBegin(battle);
            TryFinish(battle);
        }

        private void StopBattle(Battle battle)
        {
            battle.Ended = true;
            if (battle.FrameTimer != null)
            {
                battle.FrameTimer.Dispose();
                battle.FrameTimer = null;
            }
            foreach (User player in battle.Players)
            {
                if (player.Battle == battle)
                {
                    player.Battle = null;
                }
            }
            if (_battles.Remove(battle.Id))
            {
                Log.Line("battle " + battle.Id + " closed after " + battle.FrameIndex + " frames");
            }
        }
    }
}
