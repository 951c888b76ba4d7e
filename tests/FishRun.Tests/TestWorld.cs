// Shared test set-up: a private PlayerPrefs folder, the serial "Game" collection and a fresh game started as AppBase starts it.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace FishRun.Tests
{
    /// <summary>
    /// Tests that touch the player, Main, AppFacade, PlayerPrefs or the server port run one at a time.
    /// </summary>
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection
    {
    }

    public static class TestWorld
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// Runs when the test assembly loads, before anything reads PlayerPrefs.
        /// </summary>
        [ModuleInitializer]
        internal static void UsePrivatePersistentFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "FishRun.Tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(Application.PersistentPathVariable, folder);
        }

        /// <summary>
        /// Clears the previous game and starts a new one the way scene Main does (AppBase.Awake -> Main.Start),
        /// then sends "Game.StartUp" so the user and room proxies exist.
        /// </summary>
        public static void Start()
        {
            Main.Destroy();
            HeadlessPlayer.Reset();
            Facade.Reset();
            PlayerPrefs.DeleteAll();
            new GameObject("GameApp").AddComponent<AppBase>();
            AppFacade.SendNotification("Game.StartUp");
        }

        public static void Frames(float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime)
            {
                HeadlessPlayer.Frame(FrameTime);
            }
        }
    }
}
