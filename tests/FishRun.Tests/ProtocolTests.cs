/*
 * Exercises the client's side of the server link in three independent tests. A GamePack_Thrift
 * reader fed a byte stream cut at an arbitrary point must rebuild each encoded message. A tourist
 * login against a StandInServer on a free loopback port must end with the token and user stored by
 * its handler. Lock-step frames handed to LockStepManager out of order must be simulated by
 * FrameManager in index order. The last two reset the game through TestWorld.Start and use the
 * game's singletons, so they run in the serial Game collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AutoGen;
using Communication;
using Framework;
using Framework.Message;
using Framework.Network;
using GameServer;
using LockStep;
using UnityEngine;
using Xunit;

namespace FishRun.Tests
{
    // The link to the game server: framing, the server's replies reaching their handlers, the lock-step frames.
    [Collection("Game")]
    public class ProtocolTests
    {
        [Fact]
        public void FramesSplitOrJoinedByTheReadsDecodeToTheSentMessages()
        {
            var login = new SCLogin { Result = 0, UserData = new UserData { UserId = 42, UserName = "小鱼" } };
            var ping = new SCPing { Tick = 7 };
            var writer = new GamePack_Thrift();
            byte[] wire = writer.Encode(new MessageElement((int)ServerMessage.S_LOGIN, login))
                .Concat(writer.Encode(new MessageElement((int)ServerMessage.S_PING, ping))).ToArray();

            // The first read ends inside the first frame's body; the second brings its rest and the whole next frame.
            var reader = new GamePack_Thrift();
            // AddToBuffer takes a byte count, so only wire[0..9] is buffered here and Decode has
            // no complete frame to return.
            reader.AddToBuffer(wire, 10);
            Assert.Null(reader.Decode());
            byte[] rest = wire.Skip(10).ToArray();
            reader.AddToBuffer(rest, rest.Length);
            IMessage first = reader.Decode();
            // Both frames come out of the buffer filled by the second read, in the order they were
            // encoded; a third Decode finds nothing left.
            IMessage second = reader.Decode();
            Assert.Null(reader.Decode());

            Assert.Equal((int)ServerMessage.S_LOGIN, first.GetMessageId());
            // Bodies are compared as printed field values, because the decoded body is a new
            // object and not the one that was encoded.
            Assert.Equal(login.ToString(), first.GetMessageBody().ToString());
            Assert.Equal((int)ServerMessage.S_PING, second.GetMessageId());
            Assert.Equal(ping.ToString(), second.GetMessageBody().ToString());
        }

        [Fact]
        public void TheStandInServersReplyReachesTheHandlerOfItsId()
        {
            TestWorld.Start();
            // Port 0 makes the OS choose a free port, and the probe is stopped at once so
            // StandInServer can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new StandInServer(port);
            Assert.True(server.Start());
            try
            {
                NetworkManager.Instance.Connect("127.0.0.1", port);
                NetworkManager.Instance.SendMsgToServer(new CSTourist { DeviceId = "tests-" + Guid.NewGuid().ToString("N") });
                // Frames are pumped, each followed by a 20 ms sleep, until the handler has stored
                // the token; 250 rounds give about 5 seconds of sleep before the asserts run.
                for (int i = 0; i < 250 && !PlayerPrefs.HasKey("FishLoginTokenKey"); i++)
                {
                    HeadlessPlayer.Frame(TestWorld.FrameTime);
                    Thread.Sleep(20);
                }
                // RigisterHandler keeps the token and the user it was issued to.
                Assert.NotEmpty(PlayerPrefs.GetString("FishLoginTokenKey"));
                Assert.Equal("TouristLogin", PlayerPrefs.GetString("LoginTypeKey"));
                Assert.True(AppFacade.RetrieveProxy<UserProxy>().UserId > 0);
            }
            finally
            {
                // This runs even when an assert fails, so later tests in the collection do not
                // find this connection or server still up.
                NetworkManager.Instance.Disconnect();
                server.Stop();
            }
        }

        /// <summary>
        /// OperateId 7 matches the PlayerId given to the test's player entity, which is how the
        /// command reaches that player's controlled fish.
        /// </summary>
        static FrameData MoveFrame(int index, Vector3 dir)
        {
            var move = new FrameCommand { OperateId = 7, Type = (int)CommandType.Move, Dir = dir.ToThrift() };
            return new FrameData { FrameIndex = index, CommandList = new List<byte[]> { ThriftSerialize.Serialize(move) } };
        }

        [Fact]
        public void FramesAreAppliedInFrameOrderWhateverOrderTheyArriveIn()
        {
            TestWorld.Start();
            Contexts.sharedInstance = new Contexts();
            try
            {
                GameEntity fish = Contexts.sharedInstance.game.CreateEntity();
                fish.AddMoveDir(Vector3.zero);
                GameEntity player = Contexts.sharedInstance.game.CreateEntity();
                player.AddPlayerId(7);
                player.AddControlledCharacter(fish);
                LockStepManager.Instance.Clear();

                // Frame 1 arrives first, and CanAdvanceFrame stays false because frame 0, the one
                // due after Clear, is still missing.
                LockStepManager.Instance.ReciveFrame(new List<FrameData> { MoveFrame(1, Vector3.up) });
                Assert.False(FrameManager.CanAdvanceFrame);
                LockStepManager.Instance.ReciveFrame(new List<FrameData> { MoveFrame(0, Vector3.right) });
                Assert.True(FrameManager.CanAdvanceFrame);

                FrameManager.Simulate(0);
                Assert.Equal(Vector3.right, fish.moveDir.value);
                FrameManager.Simulate(1);
                // The command was sent as Vector3.up but Vector3.forward is expected back, so the
                // sent y is read as the z of the move direction.
                Assert.Equal(Vector3.forward, fish.moveDir.value);
                Assert.False(FrameManager.CanAdvanceFrame);
            }
            finally
            {
                // The shared Contexts is replaced at the start and nulled here, so later tests do
                // not see the entities made in this one.
                Contexts.sharedInstance = null;
            }
        }
    }
}
