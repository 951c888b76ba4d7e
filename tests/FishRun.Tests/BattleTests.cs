// The battle as the game joins it: a guest on the stand-in server, SCQuickMatch/SCStartBattle handled by the game's own handlers and mediators, GameController, LockStepManager and the local Server.
using System;
using System.Collections.Generic;
using System.Text;
using AutoGen;
using Communication;
using Framework.Message;
using Framework.Network;
using Framework.Queue;
using LockStep;
using PureMVC.Patterns;
using Thrift.Protocol;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static FishRun.Tests.TestWorld;

namespace FishRun.Tests
{
    [Collection("Game")]
    public class BattleTests
    {
        /// <summary>The seed the server hands out; fixed so that spawns and creeps are the same in every run.</summary>
        private const int Seed = 1234;

        private static GameEntity Fish
        {
            get { return Contexts.sharedInstance.game.localPlayer.value.controlledCharacter.value; }
        }

        private static int Steps
        {
            get { return LockStepManager.Instance.FrameCount; }
        }

        [Fact]
        public void TheStartLoadsTheBattleAndOnlyResourceLoadedLetsItRun()
        {
            using (var game = new Game())
            {
                game.Load(BattleType.Pve);
                TestWorld.Frames(1f);
                Assert.False(Main.currentScene.isActived);
                Assert.Equal(0, Steps);
                Assert.False(Fish.hasView);

                // Activation creates the local server: its frames come every 80 ms, four logic steps each.
                Game.Deliver(new SCResourceLoaded());
                TestWorld.Frames(1.2f);
                Assert.True(Main.currentScene.isActived);
                Assert.InRange(LockStepManager.Instance.LogicFrameIndex, 14, 16);
                Assert.InRange(Steps - 4 * LockStepManager.Instance.LogicFrameIndex, -3, 0);
                Assert.Equal("02:59", TextOf("CountDown"));
                Assert.Equal("xiaonanhai", ((UView)Fish.view.value).name);
            }
        }

        [Fact]
        public void AJoystickDragTurnsTheFishWhichThenMovesAtItsSpeed()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pve);
                Vector3 start = Fish.position.value;
                Vector3 dir = new Vector3(-start.x, 0, -start.z).normalized;
                GameObject stick = Find("Joystick");
                var finger = new PointerEventData(EventSystem.current) { pressPosition = Vector2.zero, position = new Vector2(dir.x, dir.z) * 100 };
                ExecuteEvents.Execute(stick, finger, ExecuteEvents.beginDragHandler);
                ExecuteEvents.Execute(stick, finger, ExecuteEvents.dragHandler);

                // The Move command goes up in CSFrame, comes back in the local server's next frame, and the fish turns to it.
                Until(() => Vector2.Dot(Fish.facing.value, new Vector2(dir.x, dir.z)) > 0.99999f);
                Vector3 from = Fish.position.value;
                int steps = Steps;
                TestWorld.Frames(0.5f);
                ExecuteEvents.Execute(stick, finger, ExecuteEvents.endDragHandler);

                Vector3 moved = Fish.position.value - from;
                Vector3 expected = dir * Fish.speed.value * LockStepConst.fixedTime * (Steps - steps);
                Assert.True(Steps - steps >= 20);
                Assert.True((moved - expected).magnitude < 0.001f, "moved " + moved + ", expected " + expected);
            }
        }

        [Fact]
        public void TwoClientsFedTheSameFramesEndInTheSamePositions()
        {
            Assert.Equal(PvpRun(), PvpRun());
        }

        /// <summary>
        /// A PVP client (no local server) fed 250 server frames, one every 80 ms, with three turns of
        /// the local player; then the positions of everything on the map (fish, creeps, cheese, items,
        /// traps) after the 1000 logic steps.
        /// </summary>
        private static string PvpRun()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pvp);
                int id = AppFacade.RetrieveProxy<UserProxy>().UserId;
                var moves = new Dictionary<int, Vector3> { { 10, new Vector3(1, 1, 0) }, { 60, new Vector3(-1, 0.3f, 0) }, { 150, new Vector3(0.2f, -1, 0) } };
                for (int i = 0; i < 250; i++)
                {
                    var frame = new FrameData { FrameIndex = i };
                    if (moves.ContainsKey(i))
                    {
                        var move = new FrameCommand { OperateId = id, Type = (int)CommandType.Move, Dir = moves[i].ToThrift() };
                        frame.CommandList = new List<byte[]> { ThriftSerialize.Serialize(move) };
                    }
                    Game.Deliver(new SCFrame { FrameData = new List<FrameData> { frame } });
                    TestWorld.Frames(0.08f);
                }
                TestWorld.Frames(0.2f);
                Assert.Equal(1000, Steps);
                var positions = new StringBuilder();
                foreach (GameEntity e in Contexts.sharedInstance.game.GetGroup(GameMatcher.Position).GetEntities())
                {
                    positions.AppendFormat("{0:R},{1:R} ", e.position.value.x, e.position.value.z);
                }
                return positions.ToString();
            }
        }

        [Fact]
        public void TurboAndAxeNeedManaAndPauseHoldsTheLocalServerUntilContinue()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pve);
                Services.Instance.PropertyService.ManaChange(Fish, 25 - Fish.mana.value);
                HeadlessInput.Click(Find("SpeedBg"));
                Assert.Equal("玩家能量不足", TextOf("Content"));
                Services.Instance.PropertyService.ManaChange(Fish, 100 - Fish.mana.value);
                HeadlessInput.Click(Find("SpeedBg"));
                Until(() => Fish.isAccelerate);

                // The axe comes with round 1 (GameRoundSystem); one swing starts its cooldown.
                Contexts.sharedInstance.status.ReplaceGameTimeUniqueRound(1);
                Until(() => Find("AxeBtn") != null);
                Services.Instance.PropertyService.ManaChange(Fish, 100 - Fish.mana.value);
                HeadlessInput.Click(Find("AxeBtn"));
                Until(() => Fish.buffContainer.value.ContainsKey(BuffType.AttackCD));

                HeadlessInput.Click(Find("ResumeBtn"));
                Assert.NotNull(Find("Continue"));
                TestWorld.Frames(0.2f);
                int steps = Steps;
                TestWorld.Frames(1f);
                Assert.Equal(steps, Steps);
                HeadlessInput.Click(Find("Continue"));
                TestWorld.Frames(1f);
                Assert.InRange(Steps - steps, 44, 52);

                HeadlessInput.Click(Find("ResumeBtn"));
                HeadlessInput.Click(Find("Quit"));
                Assert.True(HeadlessPlayer.QuitRequested);
            }
        }

        [Fact]
        public void AFishOverlappingACheeseEatsItAndItsManaAndScoreRise()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pve);
                DPlayerStruct config = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
                BattlePlayer player = AppFacade.RetrieveProxy<BattleProxy>().GetLocalPlayer();
                GameEntity cheese = Services.Instance.CreatorService.CreateCheese(Fish.position.value);
                float mana = Fish.mana.value;
                Until(() => cheese.isDead || !cheese.isEnabled);

                // CharacterDetectionSystem gives the cheese's energy; the mana drain may take its second's share meanwhile.
                Assert.InRange(Fish.mana.value - mana, config.itemEnergy - config.energyReduce, config.itemEnergy);
                TestWorld.Frames(0.1f);
                Assert.InRange(player.Score - mana, config.itemEnergy - 2 * config.energyReduce, config.itemEnergy);
                Until(() => TextOf("ManaText") == string.Format("{0} / {1}", player.Score, (int)config.maxEnergy));
            }
        }

        [Fact]
        public void AStrongerFishEatsEveryCreepBesideItInOnePass()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pve);
                Services.Instance.PropertyService.ManaChange(Fish, 200 - Fish.mana.value);
                // Two units to each side: within CharacterDetectionSystem's reach, beyond the creeps' own collider distance.
                Vector3 side = new Vector3(-Fish.facing.value.y, 0, Fish.facing.value.x).normalized * 2;
                GameEntity first = Services.Instance.CreatorService.CreateCreep(Fish.position.value + side, 0);
                GameEntity second = Services.Instance.CreatorService.CreateCreep(Fish.position.value - side, 0);
                Until(() => first.isDead || second.isDead);
                Assert.True(first.isDead && second.isDead);
            }
        }

        [Fact]
        public void APvpSwingAtAFishInReachHitsItAndUsesUpTheAoeAxe()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pvp);
                int frame = 0;
                Action<FrameCommand> step = command =>
                {
                    var data = new FrameData { FrameIndex = frame++ };
                    if (command != null)
                    {
                        data.CommandList = new List<byte[]> { ThriftSerialize.Serialize(command) };
                    }
                    Game.Deliver(new SCFrame { FrameData = new List<FrameData> { data } });
                    TestWorld.Frames(0.08f);
                };
                Services.Instance.BuffService.AddBuff(Fish, 0, BuffType.AOEAxe, 10f);
                GameEntity other = AppFacade.RetrieveProxy<BattleProxy>().CreatePlayer(1, Vector3.zero, 900, 100, -1).controlledCharacter.value;
                step(null);
                Vector2 facing = Fish.facing.value.normalized;
                other.ReplacePosition(Fish.position.value + new Vector3(facing.x, 0, facing.y) * 1.3f);
                float mana = other.mana.value;

                step(new FrameCommand { OperateId = AppFacade.RetrieveProxy<UserProxy>().UserId, Type = (int)CommandType.AxeAttack });
                Assert.False(Fish.isAOEAxe);
                // The hit on a fish lands after AxeDelayTime (0.3 s): four steps of 0.02 s a frame.
                for (int i = 0; i < 4; i++)
                {
                    step(null);
                }
                Assert.True(other.mana.value < mana, "mana " + other.mana.value);
            }
        }

        [Fact]
        public void ABuffExpiresAfterItsDurationAndItsIconGoes()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pve);
                Services.Instance.BuffService.AddBuff(Fish, 0, BuffType.AOEAxe, 2f);
                Assert.True(Fish.isAOEAxe);
                TestWorld.Frames(0.2f);
                Assert.NotNull(Find("BuffUIItem"));

                int steps = Steps;
                Until(() => !Fish.isAOEAxe);
                Assert.InRange((Steps - steps) * LockStepConst.fixedTime, 1.7f, 2f);
                TestWorld.Frames(0.1f);
                Assert.Null(Find("BuffUIItem"));
            }
        }

        [Fact]
        public void ThePveTimeOutEndsInTheScoreAlertAndRestartGoesHome()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pve);
                int length = Convert.ToInt32(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(823).param0);
                // Kept fed: on its own the fish loses its mana to the creeps long before.
                for (int second = 1; second < length; second++)
                {
                    Services.Instance.PropertyService.ManaChange(Fish, 200 - Fish.mana.value);
                    TestWorld.Frames(1f);
                }
                Assert.Null(Find("AlertUI"));
                Until(() => Find("AlertUI") != null);
                Assert.Equal("00:00", TextOf("CountDown"));

                // The score: the PVE score (a point a second) plus the mana left (about 200, as fed).
                string tip = TextOf("TxtTip");
                Assert.StartsWith("游戏结束! 本局积分: ", tip);
                int pve = AppFacade.RetrieveProxy<BattleProxy>().GetPVEScore();
                Assert.InRange(int.Parse(tip.Substring(tip.LastIndexOf(' ') + 1)) - pve, 190, 200);
                Assert.Equal("重新开始", TextOf("ConfirmText"));
                int steps = Steps;
                TestWorld.Frames(1f);
                Assert.Equal(steps, Steps);

                HeadlessInput.Click(Find("BtnConfirm"));
                Until(() => Find("HomeUI") != null);
                Assert.Null(Find("BattleUI"));
                // The change of scene ran BattleScene's OnDestroy, which drops the battle's proxy.
                Assert.Null(AppFacade.RetrieveProxy<BattleProxy>());
            }
        }

        [Fact]
        public void ThePvpEndShowsTheRanksThenTheStarsThenGoesBack()
        {
            using (var game = new Game())
            {
                game.StartBattle(BattleType.Pvp);
                UserProxy user = AppFacade.RetrieveProxy<UserProxy>();
                int paragraphScore = user.PlayerParagraphScore;
                Game.Deliver(new SCEndBattle { ScoreData = new List<EndScoreData> { new EndScoreData { Userid = user.UserId, Score = 15 } } });
                Until(() => Find("GameEndRankItem") != null);
                Assert.Equal(user.PlayerName, Find("GameEndRankItem").transform.Find("Name").GetComponent<Text>().text);

                HeadlessInput.Click(Find("GameEndRankUI").transform.Find("ContinueBtn").gameObject);
                Until(() => Find("LocalParagraphUI") != null && Find("LocalParagraphUI").transform.Find("ContinueBtn").gameObject.activeSelf);
                Assert.Equal(paragraphScore + 15, user.PlayerParagraphScore);

                // Not in a room: the server's room data is empty, so back home.
                HeadlessInput.Click(Find("LocalParagraphUI").transform.Find("ContinueBtn").gameObject);
                Until(() => Find("HomeUI") != null);
            }
        }

        /// <summary>
        /// Scene Main as the host builds it, with the stand-in server on the game's port and a guest
        /// logged in. The battle's start is the server's part, delivered to the game's handlers as the
        /// network thread delivers it (MessageQueue).
        /// </summary>
        private sealed class Game : IDisposable
        {
            private readonly GameServer.StandInServer _server;

            public Game()
            {
                DestroyGame();
                PlayerPrefs.DeleteAll();
                // As in a fresh process: not in the guided tutorial (an earlier test may have started it).
                Singleton<NewBieController>.Instance.InitNewBieTask(false);
                _server = StartServer();
                BuildMain();
                Until(() => Find("SelectLoginUI") != null);
                NetworkManager.Instance.SendMsgToServer(new CSTourist { DeviceId = "battle-tests" });
                Until(() => AppFacade.RetrieveProxy<UserProxy>().Data != null);
            }

            /// <summary>
            /// The match found (the matching screen up, as HomeMediator shows it) and the start with
            /// the seed: BattleScene loads and shows BattleUI, but waits for SCResourceLoaded.
            /// </summary>
            public void Load(BattleType type)
            {
                UserData user = (UserData)AppFacade.RetrieveProxy<UserProxy>().Data;
                UIManager.Show<MatchingUI, MatchingMediator>(UILayer.BASE_LAYER);
                var room = new RoomData { RoomId = 1, RoomSize = 1, PlayerList = new List<RoomPlayerData>() };
                room.PlayerList.Add(new RoomPlayerData { UserId = user.UserId, IsMaster = true, PlayerData = user.PlayerData });
                Deliver(new SCQuickMatch { Result = 0, BattleType = type, RoomData = room });
                Deliver(new SCStartBattle { Seed = Seed });
                Until(() => Find("BattleUI") != null);
            }

            public void StartBattle(BattleType type)
            {
                Load(type);
                Deliver(new SCResourceLoaded());
                Until(() => Main.currentScene.isActived);
            }

            public static void Deliver(TBase msg)
            {
                MessageQueue.Instance.Enqueue(new MessageElement(ThriftMessageHelper.GetMessageId(msg), msg));
            }

            public void Dispose()
            {
                // One battle per process in the game: its local server and flag outlive the scene.
                NetworkManager.Instance.DestroyLocalServer();
                GameConsts.IsLocal = false;
                Application.Quit();
                _server.Stop();
                Main.Destroy();
                HeadlessPlayer.Reset();
                Facade.Reset();
            }
        }

        /// <summary>Frames until done, or fails after 20 s; the stand-in server answers on its own threads, so real time may pass too.</summary>
        private static void Until(Func<bool> done)
        {
            Assert.True(TestWorld.Until(done, 20, 1), "timed out");
        }
    }
}
