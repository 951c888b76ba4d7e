// Rooms and matching from the home screen, as a new user meets them: create, join by id, the room screen, quick match, PVP match and cancel.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AutoGen;
using Framework;
using Framework.Message;
using Framework.Network;
using Framework.Queue;
using GameServer;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FishRun.Tests.TestWorld;

namespace FishRun.Tests
{
    // Each test boots the game as the host does against the stand-in server on the game's port, logs in as a
    // guest and walks the intro pictures to the home screen. A second player, where one is needed, is a plain
    // client speaking the game's own framing to the same server.
    [Collection("Game")]
    public class RoomTests : IDisposable
    {
        private StandInServer _server;
        private OtherPlayer _other;

        [Fact]
        public void CreateRoomBtnOpensTheRoomWithItsIdAndThePlayerAsMaster()
        {
            string name = StartAtHome();
            Click("CreateRoomBtn");

            Assert.True(Until(() => Find("RoomUI") != null));
            int roomId = AppFacade.RetrieveProxy<RoomProxy>().RoomId;
            Assert.True(roomId > 0);
            Assert.Equal("房间号: " + roomId, TextOf("RoomId"));
            Assert.NotNull(Find("ButtonStartGame"));
            Assert.Null(Find("WaiteOther"));
            Assert.Equal(new[] { name }, RoomPlayers());
        }

        [Fact]
        public void SearchRoomRefusesAnIdBelowOneAndReportsAnUnknownRoom()
        {
            StartAtHome();
            Click("MoreBtn");
            Assert.True(Until(() => Find("SearchRoomUI") != null));

            Type("InputRoomId", "0");
            Click("OKBtn");
            Assert.True(Until(() => Find("TipsUI") != null));
            Assert.Equal("请输入房间ID", TextOf("TipsUI/Content"));
            Assert.NotNull(Find("SearchRoomUI"));

            Type("InputRoomId", "999999");
            Click("OKBtn");
            Assert.True(Until(() => Find("AlertUI") != null));
            Assert.Equal("加入房间失败", TextOf("AlertUI/TxtTip"));
            Assert.Null(Find("SearchRoomUI"));
        }

        [Fact]
        public void JoiningByIdListsBothPlayersOnBothSides()
        {
            string name = StartAtHome();
            _other = new OtherPlayer();
            _other.Send(new CSCreateRoom());
            int roomId = _other.Next<SCCreateRoom>().RoomData.RoomId;

            Click("MoreBtn");
            Assert.True(Until(() => Find("SearchRoomUI") != null));
            Type("InputRoomId", roomId.ToString());
            Click("OKBtn");

            Assert.True(Until(() => RoomPlayers().Count == 2));
            Assert.Equal("房间号: " + roomId, TextOf("RoomId"));
            Assert.Contains(name, RoomPlayers());
            Assert.Contains(_other.Name, RoomPlayers());
            Assert.NotNull(Find("WaiteOther"));
            Assert.Null(Find("ButtonStartGame"));
            Assert.Equal(2, _other.Next<SCSynRoomInfo>(r => r.RoomData.PlayerList.Count == 2).RoomData.PlayerList.Count);
        }

        [Fact]
        public void TheRoomScreenFollowsTheOtherPlayerAndExitBtnGoesHome()
        {
            string name = StartAtHome();
            int roomId = CreateRoomAndLetTheOtherJoin();

            _other.Send(new CSExitRoom());
            Assert.True(Until(() => RoomPlayers().Count == 1));
            Assert.Equal(new[] { name }, RoomPlayers());

            Click("ExitBtn");
            Assert.True(Until(() => Find("HomeUI") != null));
            Assert.Null(Find("RoomUI"));
            // The server no longer has the room: the master left, so it was dissolved.
            _other.Send(new CSJoinRoom { Id = roomId });
            Assert.NotEqual(0, _other.Next<SCJoinRoom>().Result);
        }

        [Fact]
        public void ButtonMatchMatchesAloneAndTheLocalBattleStartsLoading()
        {
            StartAtHome();
            var seeds = SeedProbe.Register();
            Click("ButtonMatch");

            Assert.True(Until(() => Main.currentScene is BattleScene));
            Assert.Single(seeds.Seen);
            Assert.True(seeds.MatchingOpen);
            Assert.True(GameConsts.IsLocal);
            Assert.Equal(MatchType.Match, AppFacade.RetrieveProxy<RoomProxy>().MatchT);
        }

        [Fact]
        public void TheMastersStartButtonTakesBothPlayersToABattleWithOneSeed()
        {
            StartAtHome();
            CreateRoomAndLetTheOtherJoin();
            var seeds = SeedProbe.Register();
            Click("ButtonStartGame");

            Assert.True(Until(() => Main.currentScene is BattleScene));
            Assert.Null(_other.Next<SCQuickMatch>().RoomData);
            Assert.Equal(2, _other.Next<SCQuickMatch>().RoomData.PlayerList.Count);
            Assert.Equal(new List<int> { _other.Next<SCStartBattle>().Seed }, seeds.Seen);
            Assert.True(seeds.MatchingOpen);
            Assert.False(GameConsts.IsLocal);
            Assert.Equal(MatchType.InRoom, AppFacade.RetrieveProxy<RoomProxy>().MatchT);
        }

        [Fact]
        public void CancelBtnStopsTheMatchingAndClosesTheMatchingScreen()
        {
            StartAtHome();
            Click("CreateRoomBtn");
            Assert.True(Until(() => Find("RoomUI") != null));
            // Alone in the room, the PVP match waits for a second player.
            Click("ButtonStartGame");
            Assert.True(Until(() => Find("MatchingUI") != null));
            Assert.StartsWith("匹配中", TextOf("MatchingUI/Matching"));

            Click("CancelBtn");
            Assert.True(Until(() => Find("MatchingUI") == null));
            Assert.NotNull(Find("RoomUI"));
            // Nobody is waiting any more: another player alone is not matched with this one.
            _other = new OtherPlayer();
            _other.Send(new CSQuickMatch { BattleType = BattleType.Pvp });
            _other.Next<SCQuickMatch>();
            _other.Send(new CSCancelMatch());
            Assert.Equal(0, _other.Next<SCCancelMatch>().Result);
        }

        public void Dispose()
        {
            _other?.Dispose();
            QuitGame(_server);
        }

        /// <summary>Creates a room from home and has the other player join it; returns the room id.</summary>
        private int CreateRoomAndLetTheOtherJoin()
        {
            Click("CreateRoomBtn");
            Assert.True(Until(() => Find("RoomUI") != null));
            int roomId = AppFacade.RetrieveProxy<RoomProxy>().RoomId;
            _other = new OtherPlayer();
            _other.Send(new CSJoinRoom { Id = roomId });
            Assert.Equal(0, _other.Next<SCJoinRoom>().Result);
            Assert.True(Until(() => RoomPlayers().Count == 2));
            return roomId;
        }

        /// <summary>A fresh start as a new user, up to the home screen; returns the player's name.</summary>
        private string StartAtHome()
        {
            DestroyGame();
            // The link closed by the previous game's quit has queued its close after Main's last clear.
            MessageQueue.Instance.Clear();
            UseNewDataFolder("room-");
            _server = StartServer();
            BuildMain();

            Assert.True(Until(() => Find("TouristBtn") != null));
            GuestThroughThePicturesToHome();
            return AppFacade.RetrieveProxy<UserProxy>().UserName;
        }

        /// <summary>The names on the room screen's visible player items.</summary>
        private static List<string> RoomPlayers()
        {
            var names = new List<string>();
            GameObject content = Find("RoomUI/PlayerList/Content");
            if (content != null)
            {
                foreach (RoomItem item in content.GetComponentsInChildren<RoomItem>())
                {
                    names.Add(Below(item.transform, "PlayerName").GetComponent<Text>().text);
                }
            }
            return names;
        }

        /// <summary>Records the seed of each battle start the game is told of, and whether the matching screen (its only listener) was up.</summary>
        private sealed class SeedProbe : Mediator
        {
            public readonly List<int> Seen = new List<int>();
            public bool MatchingOpen;

            private SeedProbe() : base("RoomTests.SeedProbe")
            {
            }

            public static SeedProbe Register()
            {
                var probe = new SeedProbe();
                AppFacade.RegisterMediator(probe);
                return probe;
            }

            public override IList<string> ListNotificationInterests()
            {
                return new List<string> { "Battle.StartBattleSuccess" };
            }

            public override void HandleNotification(INotification notification)
            {
                Seen.Add((int)notification.Body);
                MatchingOpen = Find("MatchingUI") != null;
            }
        }

        /// <summary>A second guest on its own link to the server: sends requests and takes the replies in order.</summary>
        private sealed class OtherPlayer : IDisposable
        {
            private readonly TcpClient _tcp = new TcpClient();
            private readonly GamePack_Thrift _pack = new GamePack_Thrift();
            private readonly BlockingCollection<TBase> _received = new BlockingCollection<TBase>();

            public OtherPlayer()
            {
                _tcp.Connect(IPAddress.Loopback, GameConsts.port);
                new Thread(Read) { IsBackground = true }.Start();
                Send(new CSTourist { DeviceId = "other-" + Guid.NewGuid().ToString("N") });
                Name = Next<SCTourist>().UserData.UserName;
            }

            public string Name { get; }

            public void Send(TBase message)
            {
                int id = ThriftMessageHelper.Get_REQ_MSG_ID()[message.GetType()];
                byte[] bytes = _pack.Encode(new MessageElement(id, message));
                _tcp.GetStream().Write(bytes, 0, bytes.Length);
            }

            /// <summary>The next message of type T (that matches), skipping the others.</summary>
            public T Next<T>(Func<T, bool> match = null) where T : class, TBase
            {
                TBase message;
                while (_received.TryTake(out message, TimeSpan.FromSeconds(10)))
                {
                    T wanted = message as T;
                    if (wanted != null && (match == null || match(wanted)))
                    {
                        return wanted;
                    }
                }
                throw new TimeoutException("the other player got no " + typeof(T).Name);
            }

            private void Read()
            {
                var buffer = new byte[4096];
                try
                {
                    int count;
                    while ((count = _tcp.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                    {
                        _pack.AddToBuffer(buffer, count);
                        IMessage message;
                        while ((message = _pack.Decode()) != null)
                        {
                            _received.Add((TBase)((MessageElement)message).GetMessageBody());
                        }
                    }
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }

            public void Dispose()
            {
                _tcp.Close();
            }
        }
    }
}
