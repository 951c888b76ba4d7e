// Connect and account jobs as a new user meets them: server picker, refused and lost connection, the debug overlay,
// guest, phone and token login, the way into the game, and logout.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FishRun.Tests.TestWorld;

namespace FishRun.Tests
{
    // Each test boots the game as the host does (scene Main, the player loop) with a fresh PlayerPrefs folder,
    // against the stand-in server on the game's port unless the test wants none.
    [Collection("Game")]
    public class AccountTests : IDisposable
    {
        /// <summary>
        /// This is the PlayerPrefs key for the saved login token. The tests read it to check that a
        /// login stored a token, that a failed sign-up did not, and that logout removed it.
        /// </summary>
        private const string TokenKey = "FishLoginTokenKey";
        /// <summary>
        /// The same alert text is expected for a refused connection, a bad gateway row and a server
        /// stopped mid-session.
        /// </summary>
        private const string LostConnection = "网络连接已中断！";
        /// <summary>
        /// Only Boot(true, ...) sets this, so it stays null in the no-server test; Dispose hands it
        /// to QuitGame in every case.
        /// </summary>
        private StandInServer _server;

        [Fact]
        public void GatewayPickerPreselectsRowOneAndStartConnectsToTheChosenRow()
        {
            // Boot runs this after Main is built but before the connection starts, so the flag is
            // already set when the game connects.
            Boot(true, () => GameApp.Instance.isShowGateway = true);
            // Until runs frames until the condition holds or time runs out; Assert.True turns a
            // timeout into a test failure.
            Assert.True(Until(() => Find("GateWay") != null));
            Assert.True(Find("GateWay/Content/1").GetComponent<Toggle>().isOn);
            Assert.False(Find("GateWay/Content/2").GetComponent<Toggle>().isOn);

            // Row 2 is an address where nothing listens: choosing it fails although the server runs on row 1's.
            Click("GateWay/Content/2");
            Click("Start");
            Assert.True(Until(() => Find("AlertUI") != null));
            Assert.Equal(LostConnection, TextOf("AlertUI/TxtTip"));
            // With no SelectLoginUI, no connection on row 2 got as far as the login choice.
            Assert.Null(Find("SelectLoginUI"));
        }

        [Fact]
        public void NoServerEndsInTheClosedSocketAlertAndConfirmQuits()
        {
            Boot(false);
            Assert.True(Until(() => Find("AlertUI") != null));
            Assert.Equal(LostConnection, TextOf("AlertUI/TxtTip"));
            Click("BtnConfirm");
            // The quit is observed through HeadlessPlayer.QuitRequested rather than a process
            // exit.
            Assert.True(Until(() => HeadlessPlayer.QuitRequested));
        }

        [Fact]
        public void StoppingTheServerMidSessionShowsTheLostConnectionAlert()
        {
            Boot(true);
            Assert.True(Until(() => Find("SelectLoginUI") != null));
            // The server is stopped only once SelectLoginUI shows, so a live connection is lost,
            // not refused.
            _server.Stop();
            Assert.True(Until(() => Find("AlertUI") != null));
            Assert.Equal(LostConnection, TextOf("AlertUI/TxtTip"));
        }

        [Fact]
        public void DebugOverlayShowsThePingTheFrameRateAndTheVersion()
        {
            Boot(true);
            // Ping's text is also required to be non-empty before the formats are matched, so an
            // overlay that exists but is still blank does not fail the regex checks.
            Assert.True(Until(() => Find("DebugInfo/Ping") != null && TextOf("DebugInfo/Ping").Length > 0));
            Assert.Matches(@"^Ping:\d+$", TextOf("DebugInfo/Ping"));
            Assert.Matches(@"^Fps:\d+$", TextOf("DebugInfo/Fps"));
            // The version file is trimmed so that a trailing newline in it does not break the
            // comparison.
            Assert.Equal(File.ReadAllText(Application.streamingAssetsPath + "/VersionInfo.ver").Trim(), TextOf("DebugInfo/Version"));
        }

        [Fact]
        public void GuestLoginSavesTheTokenAndTakesTheNewUserToTheTutorial()
        {
            Boot(true);
            LogInAsGuest();
            // Each Boot starts with a fresh data folder, so the guest account is always a new
            // user.
            Assert.True(AppFacade.RetrieveProxy<UserProxy>().IsNewbie);
            Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString(TokenKey)));
            Assert.Equal("TouristLogin", PlayerPrefs.GetString("LoginTypeKey"));
        }

        [Fact]
        public void SavedTokenFromAnEarlierRunLogsInAndAReturningUserGoesHome()
        {
            Boot(true);
            LogInAsGuest();
            int userId = AppFacade.RetrieveProxy<UserProxy>().UserId;
            // Completing the tutorial is what makes the next login go to MainScene instead of
            // NewBieScene.
            Singleton<NewBieController>.Instance.SendCompleteNewbie();
            Assert.True(Until(() => Main.currentScene is MainScene));

            // Restart keeps PlayerPrefs and the server, so only the saved token can log in here;
            // the matching UserId shows it was the same account.
            Restart();
            Assert.True(Until(() => Main.currentScene is MainScene));
            Assert.Equal(userId, AppFacade.RetrieveProxy<UserProxy>().UserId);
            Assert.False(AppFacade.RetrieveProxy<UserProxy>().IsNewbie);
        }

        [Fact]
        public void UnknownSavedTokenFallsBackToTheLoginChoice()
        {
            Boot(true, () => PlayerPrefs.SetString(TokenKey, "no-such-token"));
            Assert.True(Until(() => Find("SelectLoginUI") != null));
            Assert.Null(Find("TokenLoginUI"));
            Assert.Null(Main.currentScene as MainScene);
        }

        [Fact]
        public void PhoneSignUpRefusesABadNumberAndAWrongCodeThenRegisters()
        {
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                Boot(true);
                Assert.True(Until(() => Find("PhoneNumberBtn") != null));
                Click("PhoneNumberBtn");
                TestWorld.Frames(0.2f);
                // The game refuses this first number and no registration panel opens; the second
                // number is accepted.
                Type("PhoneNumberInput", "12345678901");
                Click("NextStepBtn");
                Assert.Equal("请输入手机号或者手机号格式不对", TextOf("telPartial/Tips/Text"));
                Assert.Null(Find("RigisterPartial"));

                Type("PhoneNumberInput", "13812345678");
                Click("NextStepBtn");
                Assert.True(Until(() => Find("RigisterPartial") != null));
                TestWorld.Frames(0.2f);
                string code = Regex.Match(log.ToString(), @"SMS to 13812345678: verification code (\d{4})").Groups[1].Value;
                Assert.Equal(4, code.Length);

                // The code entered is always wrong: 1111 if the real code is 0000, otherwise 0000.
                Type("VerificationInput", code == "0000" ? "1111" : "0000");
                Click("RigisterBtn");
                Assert.True(Until(() => Find("Tips2") != null));
                Assert.Equal("手机号注册失败！", TextOf("Tips2/Text"));
                // A missing key reads as an empty string through PlayerPrefs.GetString, so this
                // shows that the failed registration stored no token.
                Assert.Equal("", PlayerPrefs.GetString(TokenKey));

                Type("VerificationInput", code);
                Click("RigisterBtn");
                Assert.True(Until(() => Main.currentScene is NewBieScene));
                Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString(TokenKey)));
                Assert.Equal("PhoneNumberLogin", PlayerPrefs.GetString("LoginTypeKey"));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void LogoutFromSettingsDeletesTheTokenAndShowsTheLoginChoice()
        {
            Boot(true);
            LogInAsGuest();
            Singleton<NewBieController>.Instance.SendCompleteNewbie();
            Assert.True(Until(() => Find("SettingBtn") != null));
            Click("SettingBtn");
            Assert.True(Until(() => Find("LogoutBtn") != null));
            Click("LogoutBtn");
            Assert.True(Until(() => Find("AlertUI") != null));
            Click("BtnConfirm");

            Assert.True(Until(() => Find("SelectLoginUI") != null));
            Assert.Null(Find("HomeUI"));
            // HasKey is false, so logout deleted the key rather than blanking it.
            Assert.False(PlayerPrefs.HasKey(TokenKey));
        }

        public void Dispose()
        {
            // xUnit calls this after each test on that test's own instance.
            QuitGame(_server);
        }

        /// <summary>
        /// A fresh PlayerPrefs folder and the game started as the host starts it; beforeConnect runs once scene
        /// Main is built, before the connection starts.
        /// </summary>
        private void Boot(bool withServer, Action beforeConnect = null)
        {
            // A new folder per Boot keeps tokens and login types from carrying over between tests.
            UseNewDataFolder("account-");
            if (withServer)
            {
                _server = StartServer();
            }
            Restart();
            beforeConnect?.Invoke();
        }

        /// <summary>Quits the running game (PlayerPrefs stay on disk, the server keeps running) and starts a new one.</summary>
        private static void Restart()
        {
            Application.Quit();
            DestroyGame();
            BuildMain();
        }

        private static void LogInAsGuest()
        {
            Assert.True(Until(() => Find("TouristBtn") != null));
            Click("TouristBtn");
            // A new guest lands in NewBieScene; this wait covers the whole login round trip.
            Assert.True(Until(() => Main.currentScene is NewBieScene));
        }
    }
}
