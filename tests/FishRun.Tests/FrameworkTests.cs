/*
 * Runs the game's per-frame machinery and checks what each part does once time moves on: scene
 * changes, server messages queued on the message queue, screens with their mediators, and the
 * effect-timer ECS systems. The first four tests call TestWorld.Start and then step time with
 * HeadlessPlayer.Frame or TestWorld.Frames, so anything asserted before a step sees the state from
 * before that frame's update. The last test builds its own Contexts and EffectSystems and calls
 * Execute by hand, without TestWorld.
 */
using System.Collections.Generic;
using System.Threading;
using AutoGen;
using Framework;
using Framework.Message;
using Framework.Queue;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static FishRun.Tests.TestWorld;

namespace FishRun.Tests
{
    // The game's frame as Main runs it: scenes, the message queue, screens and their mediators, and the ECS systems.
    [Collection("Game")]
    public class FrameworkTests
    {
        [Fact]
        public void ChangeSceneCompletesTheNewSceneAndActivatesItOnlyWhenItIsReady()
        {
            TestWorld.Start();
            Main.ChangeScene<MainScene>();
            // ChangeScene does not swap the scene straight away; currentScene is the new type only
            // after one frame has run.
            HeadlessPlayer.Frame(TestWorld.FrameTime);
            SceneBase main = Assert.IsType<MainScene>(Main.currentScene);
            Assert.NotNull(AppFacade.RetrieveProxy<LobbyProxy>());
            GameObject loading = UI("TOP_LAYER/Loading").gameObject;

            // MainScene holds the loading screen for its first 3 seconds.
            TestWorld.Frames(2.5f);
            // After 2.5 s of frames, MainScene is still inactive behind the loading screen; one
            // more second brings it to 3.5 s, past the 3 s hold, so it activates and the loading
            // screen is hidden.
            Assert.False(main.isActived);
            Assert.True(loading.activeSelf);
            TestWorld.Frames(1f);
            Assert.True(main.isActived);
            Assert.False(loading.activeSelf);

            // RoomScene has no loading hold, so a single frame both installs it and activates it.
            Main.ChangeScene<RoomScene>();
            HeadlessPlayer.Frame(TestWorld.FrameTime);
            Assert.IsType<RoomScene>(Main.currentScene);
            Assert.True(Main.currentScene.isActived);
        }

        [Fact]
        public void AServerMessageOnTheQueueReachesItsHandlerOnTheNextFrame()
        {
            TestWorld.Start();
            PlayerPrefs.SetString("FishLoginTokenKey", "token");
            // Queued from another thread, as the socket thread does.
            var socket = new Thread(() => MessageQueue.Instance.Enqueue(new MessageElement((int)ServerMessage.S_LOGOUT, new SCLogout { Result = 0 })));
            // Join makes sure the message is on the queue before the check below; the handler has
            // not run yet, so the token key is still there.
            socket.Start();
            socket.Join();
            Assert.True(PlayerPrefs.HasKey("FishLoginTokenKey"));

            // The frame drains the queue on the main thread; the S_LOGOUT handler removes the
            // saved token key.
            HeadlessPlayer.Frame(TestWorld.FrameTime);
            Assert.False(PlayerPrefs.HasKey("FishLoginTokenKey"));
        }

        [Fact]
        public void AnAlertOpensWithItsMediatorAndItsButtonClosesIt()
        {
            TestWorld.Start();
            bool confirmed = false;
            new AlertBox().Alert("警告", "网络连接已中断！", () => confirmed = true, "确定");
            Assert.True(AppFacade.HasMediator(AlertMediator.NAME));
            Transform view = UI("TOP_LAYER/AlertUI");
            Assert.Equal("网络连接已中断！", view.Find("TxtTip").GetComponent<Text>().text);

            // The click runs the callback and removes the mediator at once, but the view compares
            // equal to null only after a frame, because Unity destroys objects at the end of a
            // frame.
            Assert.True(HeadlessInput.Click(view.Find("BtnConfirm").gameObject));
            Assert.True(confirmed);
            Assert.False(AppFacade.HasMediator(AlertMediator.NAME));
            HeadlessPlayer.Frame(TestWorld.FrameTime);
            Assert.True(view == null);
        }

        [Fact]
        public void AMediatorGetsTheNotificationsItListsThroughAppFacade()
        {
            TestWorld.Start();
            DebugInfoUI view = UIManager.Show<DebugInfoUI, DebugInfoMediator>(UILayer.SYS_LAYER, false);
            // No frame is played before the text check, so the notification reaches
            // DebugInfoMediator synchronously, and the mediator writes the ping into its view.
            AppFacade.SendNotification("Game.Ping", 250);
            Assert.Equal("Ping:250", view.transform.Find("Ping").GetComponent<Text>().text);
        }

        [Fact]
        public void AnEffectTimerThatRunsOutTakesTheEffectOffItsOwner()
        {
            var contexts = new Contexts();
            var systems = new EffectSystems(contexts, Services.Instance);
            var effect = new GameObject("Shield");
            GameEntity owner = contexts.game.CreateEntity();
            owner.AddId(5);
            owner.AddEffectContainer(new Dictionary<string, GameObject> { { "Shield", effect } });
            GameEntity timer = contexts.game.CreateEntity();
            timer.isEffectTimer = true;
            timer.AddEffectName("Shield");
            timer.AddTargetId(5);
            timer.AddTimer(1f);
            // While the timer entity still has a Timer component (1 s left), Execute leaves the
            // owner alone.
            systems.Execute();
            Assert.False(owner.hasEffectRemoveByName);

            // Removing the Timer marks the timer as run out. The next Execute finds the owner
            // through TargetId 5 and tags it with the effect name, and the Execute after that
            // takes the effect out of EffectContainer, clears the tag and destroys the GameObject.
            timer.RemoveTimer();
            systems.Execute();
            Assert.Equal("Shield", owner.effectRemoveByName.value);
            systems.Execute();
            Assert.False(owner.effectContainer.effects.ContainsKey("Shield"));
            Assert.False(owner.hasEffectRemoveByName);
            Assert.True(effect == null);
        }
    }
}
