// Boots the game as the host does (scene Main from the host, the stand-in server, the player loop) up to the first login screen.
using System;
using System.IO;
using System.Threading;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace FishRun.Tests
{
    [Collection("Game")]
    public class BootTests
    {
        [Fact]
        public void FreshStartShowsTheLoginChoiceOnceConnected()
        {
            // A new user: no saved token. The game connects to port 8844 (ConnectCommand), so no host may run meanwhile.
            Main.Destroy();
            HeadlessPlayer.Reset();
            Facade.Reset();
            string folder = Path.Combine(Path.GetTempPath(), "FishRun.Tests", "boot-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(Application.PersistentPathVariable, folder);
            var server = new GameServer.StandInServer(GameConsts.port);
            Assert.True(server.Start(), "port " + GameConsts.port + " is taken (a host running?)");
            try
            {
                HeadlessPlayer.CallRuntimeInitializeMethods(true, typeof(GameApp).Assembly);
                HeadlessPlayer.BuildScene("Main", FishRunHost.Program.BuildSceneMain);
                HeadlessPlayer.CallRuntimeInitializeMethods(false, typeof(GameApp).Assembly);

                GameObject login = null;
                DateTime end = DateTime.UtcNow.AddSeconds(15);
                while (login == null && DateTime.UtcNow < end)
                {
                    HeadlessPlayer.Frame(1f / 30f);
                    Thread.Sleep(5);
                    Transform found = GameObject.Find("UIRoot").transform.Find("BASE_LAYER/SelectLoginUI");
                    login = found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
                }

                Assert.NotNull(login);
                Assert.NotNull(login.GetComponent<SelectLoginUI>());
                Assert.True(AppFacade.HasMediator(SelectLoginMediator.NAME));
                Assert.Equal(PlayMode.PVP, GameConsts.playMode);
            }
            finally
            {
                Application.Quit();
                server.Stop();
                HeadlessPlayer.Reset();
                Facade.Reset();
            }
        }
    }
}
