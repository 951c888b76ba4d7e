// The shared dialogs and services as a job reaches them: the two-button alert (logout's confirm), the pooled
// tips (the join-room dialog without an id) and the analytics event of the game's start.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static FishRun.Tests.TestWorld;

namespace FishRun.Tests
{
    /// <summary>
    /// Each test drives screens under UIRoot through the static helpers of TestWorld, so the class
    /// runs in the serial Game collection.
    /// </summary>
    [Collection("Game")]
    public class SharedUITests
    {
        [Fact]
        public void LogoutsTwoButtonAlertCancelsWithoutLoggingOut()
        {
            TestWorld.Start();
            // A user id is set so that the settings screen has a logged-in user for its logout
            // button to act on.
            AppFacade.RetrieveProxy<UserProxy>().SetUserData(new AutoGen.UserData { UserId = 10001 });
            UIManager.Show<GameSettingUI, GameSettingMediator>(UILayer.WINDOW_LAYER);
            Assert.True(HeadlessInput.Click(UI("WINDOW_LAYER/GameSettingUI/LogoutBtn").gameObject));
            Transform alert = UI("TOP_LAYER/AlertUI");
            Assert.True(alert.Find("BtnCancel").gameObject.activeSelf);
            Assert.Equal("取消", alert.Find("BtnCancel/CancelText").GetComponent<Text>().text);

            Assert.True(HeadlessInput.Click(alert.Find("BtnCancel").gameObject));
            // Cancelling removes both the alert's and the logout's mediators while GameSettingUI
            // stays open, so no logout went ahead.
            Assert.False(AppFacade.HasMediator(AlertMediator.NAME));
            Assert.False(AppFacade.HasMediator(LogoutMediator.NAME));
            Assert.NotNull(UI("WINDOW_LAYER/GameSettingUI"));
        }

        [Fact]
        public void ATipFadesOverItsSecondSecondThenGoesBackToThePoolForTheNextTip()
        {
            TestWorld.Start();
            UIManager.Show<SearchRoomUI, SearchRoomMediator>(UILayer.BASE_LAYER);
            GameObject ok = UI("BASE_LAYER/SearchRoomUI/OKBtn").gameObject;
            // OK with the id field left empty raises the tip that asks for a room id.
            Assert.True(HeadlessInput.Click(ok));
            GameObject tip = UI("TOP_LAYER/TipsUI").gameObject;
            Text content = tip.transform.Find("Content").GetComponent<Text>();
            Assert.Equal("请输入房间ID", content.text);

            // After 1.5 s the tip is still shown but partly faded; by about 2.1 s it has been
            // deactivated.
            TestWorld.Frames(1.5f);
            Assert.True(tip.activeSelf);
            Assert.InRange(content.color.a, 0.1f, 0.9f);
            TestWorld.Frames(0.6f);
            Assert.False(tip.activeSelf);

            // The second tip reuses the same object: it is shown again at full alpha, and only one
            // TipsUI exists under TOP_LAYER, inactive ones included.
            Assert.True(HeadlessInput.Click(ok));
            Assert.True(tip.activeSelf);
            Assert.Equal(1f, content.color.a);
            TestWorld.Frames(0.5f);
            Assert.True(tip.activeSelf);
            Assert.Single(GameObject.Find("UIRoot").transform.Find("TOP_LAYER").GetComponentsInChildren<TipsUI>(true));
        }

        [Fact]
        public void StartGameReachesTheAnalyticsLogWithTheInstallsKeptId()
        {
            // A new data folder acts as a new install, so both runs below share one PlayerPrefs
            // and the UserGUID kept in it.
            UseNewDataFolder("bi-");
            var log = new StringWriter();
            TextWriter console = Console.Out;
            // The analytics call is checked through the line it writes to the console, so output
            // is captured here and restored in finally.
            Console.SetOut(log);
            try
            {
                // Scene Main twice on one install: GameApp sends StartGame while it starts, before any connection.
                for (int run = 0; run < 2; run++)
                {
                    DestroyGame();
                    HeadlessPlayer.BuildScene("Main", FishRunHost.Program.BuildSceneMain);
                }
            }
            finally
            {
                Console.SetOut(console);
                // No server was started for this test, so null is passed and only the player and
                // the facade are cleared.
                QuitGame(null);
            }
            string guid = PlayerPrefs.GetString(GameDefine.BI.UserGUID);
            // The group captures the field between the first two '|' after UserID=; both StartGame
            // events must carry the stored GUID, which shows it was kept across the restart.
            MatchCollection events = Regex.Matches(log.ToString(), @"\[TalkingData\] OnEvent id=StartGame UserID=\S+\|(\w+)\|\S+");
            Assert.Equal(2, events.Count);
            Assert.Equal(guid, events[0].Groups[1].Value);
            Assert.Equal(guid, events[1].Groups[1].Value);
        }
    }
}
