/*
 * Drives three services in a fresh game from TestWorld.Start. GameSetting's effect and background
 * switches gate what AudioManager plays. StringUtil.GetRandomName draws only names listed in
 * RandomName.txt. Once the config is loaded, NewBieController sends the dialog and tip
 * notifications for each tutorial step. A Listener mediator registered with AppFacade records
 * those notification names in the order they are sent.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Framework;
using Framework.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace FishRun.Tests
{
    // The game's services that the screens use: sound settings, player names, the tutorial's steps.
    [Collection("Game")]
    public class ServicesTests
    {
        [Fact]
        public void TheSoundSwitchesDecideWhatAudioManagerPlays()
        {
            TestWorld.Start();
            AudioManager audio = MonoSingleton<AudioManager>.instance;
            GameSetting setting = Singleton<GameSetting>.Instance;
            // Counts are compared with the value before the test, because the AudioManager
            // singleton may already have played effects.
            int played = audio.EffectsPlayed;

            setting.SetEffectOpen(false);
            audio.PlayEffect(AudioEnum.Common_ClickBtn);
            Assert.Equal(played, audio.EffectsPlayed);
            setting.SetEffectOpen(true);
            audio.PlayEffect(AudioEnum.Common_ClickBtn);
            Assert.Equal(played + 1, audio.EffectsPlayed);

            setting.SetBGOpen(false);
            audio.PlayBg(AudioEnum.BGM_GameBGM);
            Assert.False(audio.IsBgPlaying);
            // Switching background music back on starts the BGM that was requested while it was
            // off, without a second PlayBg call.
            setting.SetBGOpen(true);
            Assert.True(audio.IsBgPlaying);
        }

        [Fact]
        public void RandomNamesComeFromRandomNameTxt()
        {
            // Blank lines and surrounding spaces are dropped, so empty entries are not counted as
            // names.
            var names = new HashSet<string>(File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "RandomName.txt"))
                .Select(n => n.Trim()).Where(n => n.Length > 0));
            var drawn = new HashSet<string>();
            for (int i = 0; i < 50; i++)
            {
                drawn.Add(StringUtil.GetRandomName());
            }
            Assert.Subset(names, drawn);
            // More than one distinct name in fifty draws shows the pick varies rather than always
            // returning the same entry.
            Assert.True(drawn.Count > 1);
        }

        sealed class Listener : Mediator
        {
            public readonly List<string> Heard = new List<string>();
            readonly string[] _names;

            public Listener(params string[] names) : base("TestListener")
            {
                _names = names;
            }

            public override IList<string> ListNotificationInterests()
            {
                return _names;
            }

            public override void HandleNotification(INotification notification)
            {
                Heard.Add(notification.Name);
            }
        }

        [Fact]
        public void EachNewbieStepRunsTheTaskItsTargetNames()
        {
            TestWorld.Start();
            bool loaded = false;
            // The config loads across frames and reports through the callback, so up to 300 frames
            // are played before the tutorial is set up.
            new ConfigConstructor().Run(() => loaded = true, null);
            for (int i = 0; i < 300 && !loaded; i++)
            {
                HeadlessPlayer.Frame(TestWorld.FrameTime);
            }
            var listener = new Listener("NewBie.ShowDialog", "NewBie.HideDialog", "NewBie.ShowTips");
            AppFacade.RegisterMediator(listener);
            NewBieController newbie = Singleton<NewBieController>.Instance;
            newbie.InitNewBieTask(true);

            // The shipped tutorial opens with the guide's dialog, then the move tip.
            newbie.StartNewBieTask(NewBieDefine.TaskID.Init1);
            Assert.Equal("ShowDialogue", newbie.CurConfig.Target);
            Assert.Equal(new[] { "NewBie.ShowDialog" }, listener.Heard);
            // Moving on hides the dialog before showing the tip, so HideDialog is heard between
            // the two show notifications.
            newbie.MoveToNextNewBieStep();
            Assert.Equal("ShowTips", newbie.CurConfig.Target);
            Assert.Equal(new[] { "NewBie.ShowDialog", "NewBie.HideDialog", "NewBie.ShowTips" }, listener.Heard);
        }
    }
}
