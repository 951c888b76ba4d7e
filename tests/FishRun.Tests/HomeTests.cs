// The tutorial pictures and the home jobs as a new user meets them: home, rename, fish model, leaderboard,
// daily competition, settings, daily sign-in and the quality picker.
using System;
using System.IO;
using FishRun;
using Framework.Queue;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static FishRun.Tests.TestWorld;

namespace FishRun.Tests
{
    // Each test boots the game as the host does (scene Main, the player loop) with a fresh PlayerPrefs folder,
    // against the stand-in server on the game's port.
    [Collection("Game")]
    public class HomeTests : IDisposable
    {
        /// <summary>
        /// Set by Boot and passed to QuitGame in Dispose; Restart leaves it running, so the server
        /// keeps its users across a restart.
        /// </summary>
        private StandInServer _server;

        [Fact]
        public void PicturesFollowTheNoviceTableAndTheLastOneCompletesTheTutorial()
        {
            Boot();
            Click("TouristBtn");
            Assert.True(Until(() => Find("NovicePic") != null));
            // Each click on the picture moves to the next entry of the novice table; the sprite
            // names 1, 2 and 3 come from that table.
            Assert.Equal("1", Find("NovicePic").GetComponent<Image>().sprite.name);
            Click("NovicePic");
            Assert.Equal("2", Find("NovicePic").GetComponent<Image>().sprite.name);
            Click("NovicePic");
            Assert.Equal("3", Find("NovicePic").GetComponent<Image>().sprite.name);
            // The user is still a newbie while the third picture is showing; only the click on the
            // last picture ends the tutorial and opens home.
            Assert.True(AppFacade.RetrieveProxy<UserProxy>().IsNewbie);

            Click("NovicePic");
            Assert.True(Until(() => Find("HomeUI") != null));
            Assert.False(AppFacade.RetrieveProxy<UserProxy>().IsNewbie);
            Assert.Null(Find("NoviceUI"));
        }

        [Fact]
        public void HomeShowsTheProfileAndEachButtonOpensItsScreen()
        {
            string name = StartAtHome();
            Assert.Equal(name, TextOf("paragraphName"));
            Assert.Equal("青铜1星", TextOf("RankDesText"));
            Assert.Equal("0/300", TextOf("DivisionScore"));
            Assert.Equal("fish_1", Find("Head").GetComponent<Image>().sprite.name);
            // The timer text stays empty until its first update, so the test waits for it and then
            // checks the HH:MM:SS shape.
            Assert.True(Until(() => TextOf("DailyCompetitionTimerText").Length > 0));
            Assert.Matches(@"^\d\d:\d\d:\d\d$", TextOf("DailyCompetitionTimerText"));

            // Each row holds the button that opens a screen, the screen's root, and its close
            // button. Some names carry a parent prefix where a bare name would be ambiguous, as
            // with HomeUI/RankBtn.
            string[,] screens =
            {
                { "HomeUI/RankBtn", "RankUI", "RankUI/BackBtn" },
                { "ChangeModelBtn", "ChangeModelUI", "ChangeModelUI/CloseBtn" },
                { "DailyCompetitionBtn", "DailyCompetitionUI", "DailyCompetitionUI/CloseBtn" },
                { "SettingBtn", "GameSettingUI", "GameSettingUI/CloseBtn" },
                { "ChangeNameBtn", "ChangeNameUI", "ChangeNameUI/CloseBtn" },
            };
            for (int i = 0; i < screens.GetLength(0); i++)
            {
                Click(screens[i, 0]);
                Assert.NotNull(Find(screens[i, 1]));
                Click(screens[i, 2]);
                // The lambda captures the loop variable i; this works because Until finishes
                // within the same iteration, before i changes.
                Assert.True(Until(() => Find(screens[i, 1]) == null));
            }
        }

        [Fact]
        public void RenameRefusesEachBadNameWithItsTipAndAGoodOneShowsOnHome()
        {
            string name = StartAtHome();
            Click("ChangeNameBtn");
            // The input field holds the current name only after a few frames.
            TestWorld.Frames(0.1f);
            Assert.Equal(name, Find("InputField").GetComponent<InputField>().text);
            // Each row pairs a refused input with the tip it must show, in the order the rename
            // screen checks them: empty, unchanged, too long (13 characters), a filtered word, and
            // a character outside letters, digits and underscore.
            string[,] refused =
            {
                { "", "名字不能为空" },
                { name, "没有发生更改" },
                { "ABCDEFGHIJKLM", "名字过长，请重新命名" },
                { "GM01", "名字中不能有敏感词汇" },
                { "a b", "名字只能由中文、英文、数字或者下划线组成" },
            };
            for (int i = 0; i < refused.GetLength(0); i++)
            {
                // A refused name leaves the screen open, so each row is typed over the previous
                // one.
                Type("InputField", refused[i, 0]);
                Click("ConfirmBtn");
                Assert.Equal(refused[i, 1], TextOf("ChangeNameUI/Tips/Text"));
            }

            Click("RandomNameBtn");
            string random = Find("InputField").GetComponent<InputField>().text;
            // A random name must be one of the lines of RandomName.txt in StreamingAssets.
            Assert.Contains(random, File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "RandomName.txt")));

            Type("InputField", "NewFish_1");
            Click("ConfirmBtn");
            Assert.True(Until(() => Find("ChangeNameUI") == null));
            // Home shows the new name only after the server's reply has been handled, so the test
            // waits with Until instead of checking once.
            Assert.True(Until(() => TextOf("paragraphName") == "NewFish_1"));
            Assert.Equal("NewFish_1", AppFacade.RetrieveProxy<UserProxy>().UserName);
        }

        [Fact]
        public void ConfirmingAnOwnedFishChangesTheModelOnHome()
        {
            StartAtHome();
            // Grants model 2 before the screen opens, so child 1 is unlocked while child 2 stays
            // locked.
            AppFacade.RetrieveProxy<UserProxy>().OnGetNewModel(2);
            Click("ChangeModelBtn");
            Transform content = Find("ChangeModelUI/List/Content").transform;
            // Child 0 is the current fish, so its toggle starts on and the confirm button shows
            // the already-selected label.
            Assert.Equal(4, content.childCount);
            Assert.True(content.GetChild(0).Find("Toggle").GetComponent<Toggle>().isOn);
            Assert.Equal("已选择", TextOf("ConfirmSelectBtnText"));
            Assert.True(content.GetChild(2).Find("Toggle/Lock").gameObject.activeSelf);
            Assert.False(content.GetChild(1).Find("Toggle/Lock").gameObject.activeSelf);

            // HeadlessInput.Click returns whether the click reached the toggle. Picking the locked
            // child 2 switches the button to the locked label and shows UnlockCondition; picking
            // child 1 removes it again.
            Assert.True(HeadlessInput.Click(content.GetChild(2).Find("Toggle").gameObject));
            Assert.Equal("未解锁", TextOf("ConfirmSelectBtnText"));
            Assert.NotNull(Find("UnlockCondition"));
            Assert.True(HeadlessInput.Click(content.GetChild(1).Find("Toggle").gameObject));
            Assert.Equal("选  择", TextOf("ConfirmSelectBtnText"));
            Assert.Null(Find("UnlockCondition"));

            Click("ConfirmSelectBtn");
            Assert.True(Until(() => Find("ChangeModelUI") == null));
            // ModelId changes only after the server confirms, so it is polled.
            Assert.True(Until(() => AppFacade.RetrieveProxy<UserProxy>().ModelId == 2));
            Assert.Equal("fish_2", Find("Head").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void LeaderboardListsTheServerUsersAndTheOwnRow()
        {
            string name = StartAtHome();
            Click("HomeUI/RankBtn");
            Assert.True(Until(() => Find("RankItemUI") != null));
            // The server's leaderboard holds only this new user, so the list has one row ranked 1,
            // and the user's own row shows the same rank.
            Assert.Equal(1, Find("RankRoot/Viewport/Content").transform.childCount);
            Assert.Equal("1", TextOf("RankItemUI/RankText"));
            Assert.Equal(name, TextOf("RankItemUI/Name"));
            Assert.Equal("1", TextOf("MyRankItemUI/RankText"));
            Assert.Equal(name, TextOf("MyRankItemUI/Name"));
        }

        [Fact]
        public void DailyCompetitionShowsTheChampionRewardAndTheOwnUnrankedRow()
        {
            string name = StartAtHome();
            Click("DailyCompetitionBtn");
            Assert.True(Until(() => TextOf("SelfRankRoot/DailyCompetitionItemUI/PlayerNameText") == name));
            // A user with no competition result gets "--" as their rank, and the list stays empty.
            Assert.Equal("--", TextOf("SelfRankRoot/DailyCompetitionItemUI/PlayerRankText"));
            Assert.Equal(0, Find("ScrollView/Viewport/Content").transform.childCount);

            // The reward tab replaces the rank view, so RankRoot is gone while the reward is
            // shown.
            Click("DailyCompetitionUI/RewardBtn");
            Assert.Equal("金冠鱼 x1", TextOf("RewardRoot/FishNameText"));
            Assert.Null(Find("DailyCompetitionUI/RankRoot"));
        }

        [Fact]
        public void SettingsSwitchesPersistAndReachTheAudio()
        {
            StartAtHome();
            Assert.True(AudioManager.instance.IsBgPlaying);
            Click("SettingBtn");
            // D6 pads the user id to six digits, e.g. 42 becomes 000042.
            Assert.Equal(string.Format("玩家ID: {0:D6}", AppFacade.RetrieveProxy<UserProxy>().UserId), TextOf("PlayerIdText"));
            Click("BGMCloseBtn");
            Click("GameAudioEffectCloseBtn");
            Click("FastEffect");
            Assert.False(AudioManager.instance.IsBgPlaying);
            // Effects are off now, so closing the screen must not raise the count of played
            // effects.
            int effects = AudioManager.instance.EffectsPlayed;
            Click("GameSettingUI/CloseBtn");
            Assert.Equal(effects, AudioManager.instance.EffectsPlayed);

            // A new run of the game (the PlayerPrefs file and the server stay) logs in with the saved token.
            Restart();
            Assert.True(Until(() => Find("HomeUI") != null));
            // After the restart, all three switches are read back from the kept PlayerPrefs as
            // off, and music stays silent.
            Assert.False(GameSetting.Instance.BGOpen || GameSetting.Instance.EffectOpen || GameSetting.Instance.GameQuality);
            Assert.False(AudioManager.instance.IsBgPlaying);
            Click("SettingBtn");
            Assert.NotNull(Find("BGMCloseSelect"));
            Assert.NotNull(Find("GameAudioEffectCloseSelect"));
            Assert.NotNull(Find("ShadowEffectCloseSelect"));
            Click("BGMOpenBtn");
            Assert.True(AudioManager.instance.IsBgPlaying);
        }

        [Fact]
        public void SignInReplyRecordsTheDaysAndItsCloseOpensTheQualityPickerOnce()
        {
            StartAtHome();
            // The sign-in screen opens by itself once home is reached, after the login reply sets
            // the sign-in days.
            Assert.True(Until(() => Find("DailySignInUI") != null));
            UserProxy user = AppFacade.RetrieveProxy<UserProxy>();
            Assert.True(user.GetHasLogin());
            // A single sign-in day marks Day1 as owned and highlighted, and leaves Day2 unmarked.
            Assert.Equal(1, user.SignInDays);
            Assert.NotNull(Find("Day1/HasOwnText"));
            Assert.NotNull(Find("Day1/BlueImage"));
            Assert.Null(Find("Day2/HasOwnText"));

            Click("DailySignInUI/CloseBtn");
            // Closing sign-in opens the quality picker. IsOpenGameQulity is false afterwards,
            // which keeps the picker from opening a second time.
            Assert.NotNull(Find("SelectGameQuilityUI"));
            Click("QualityFast");
            Click("Sure");
            Assert.True(Until(() => Find("SelectGameQuilityUI") == null));
            Assert.False(GameSetting.Instance.GameQuality);
            Assert.False(user.IsOpenGameQulity);
        }

        public void Dispose()
        {
            // xUnit creates a new instance of this class for each test and disposes it afterwards,
            // so every test quits its own game and server.
            QuitGame(_server);
        }

        /// <summary>A fresh PlayerPrefs folder, the server, and the game started as the host starts it.</summary>
        private void Boot()
        {
            UseNewDataFolder("home-");
            _server = StartServer();
            Restart();
            Assert.True(Until(() => Find("TouristBtn") != null));
        }

        /// <summary>Quits the running game and starts a new one, as the host starts it.</summary>
        private static void Restart()
        {
            // Clearing the queue after tearing down keeps messages meant for the old game from
            // reaching the new one on its first frame.
            Application.Quit();
            DestroyGame();
            MessageQueue.Instance.Clear();
            BuildMain();
        }

        /// <summary>A new guest through the pictures up to home; returns the player's name.</summary>
        private string StartAtHome()
        {
            Boot();
            GuestThroughThePicturesToHome();
            // A short run of frames lets home finish updating before the name is read from
            // UserProxy.
            TestWorld.Frames(0.1f);
            return AppFacade.RetrieveProxy<UserProxy>().UserName;
        }
    }
}
