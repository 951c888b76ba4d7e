// Boots the game as the host does (scene Main from the host, the stand-in server, the player loop) up to the first login screen.
using UnityEngine;
using Xunit;
using static FishRun.Tests.TestWorld;

namespace FishRun.Tests
{
    [Collection("Game")]
    public class BootTests
    {
        [Fact]
        public void FreshStartShowsTheLoginChoiceOnceConnected()
        {
            // A new user: no saved token. The game connects to port 8844 (ConnectCommand), so no host may run meanwhile.
            DestroyGame();
            UseNewDataFolder("boot-");
            GameServer.StandInServer server = StartServer();
            try
            {
                BuildMain();

                Until(() => Find("BASE_LAYER/SelectLoginUI") != null);
                GameObject login = Find("BASE_LAYER/SelectLoginUI");
                Assert.NotNull(login);
                Assert.NotNull(login.GetComponent<SelectLoginUI>());
                Assert.True(AppFacade.HasMediator(SelectLoginMediator.NAME));
                Assert.Equal(PlayMode.PVP, GameConsts.playMode);
            }
            finally
            {
                QuitGame(server);
            }
        }
    }
}
