// Shared test set-up: a private PlayerPrefs folder, the serial "Game" collection, a fresh game started as AppBase or as the
// host starts it, the stand-in server, frames until a condition, and finding, clicking and typing in the screens under UIRoot.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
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
            UseNewDataFolder("");
        }

        /// <summary>A PlayerPrefs folder of its own (a new device) for the game started next; prefix names the tests.</summary>
        public static void UseNewDataFolder(string prefix)
        {
            string folder = Path.Combine(Path.GetTempPath(), "FishRun.Tests", prefix + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(Application.PersistentPathVariable, folder);
        }

        /// <summary>
        /// Clears the previous game and starts a new one the way scene Main does (AppBase.Awake -> Main.Start),
        /// then sends "Game.StartUp" so the user and room proxies exist.
        /// </summary>
        public static void Start()
        {
            DestroyGame();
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

        /// <summary>Clears the previous game: scene Main, the player's objects and the facade.</summary>
        public static void DestroyGame()
        {
            Main.Destroy();
            HeadlessPlayer.Reset();
            Facade.Reset();
        }

        /// <summary>Builds scene Main as the host does, with the game's RuntimeInitializeOnLoad methods before and after.</summary>
        public static void BuildMain()
        {
            HeadlessPlayer.CallRuntimeInitializeMethods(true, typeof(GameApp).Assembly);
            HeadlessPlayer.BuildScene("Main", FishRunHost.Program.BuildSceneMain);
            HeadlessPlayer.CallRuntimeInitializeMethods(false, typeof(GameApp).Assembly);
        }

        /// <summary>The stand-in server, started on the game's port.</summary>
        public static StandInServer StartServer()
        {
            var server = new StandInServer(GameConsts.port);
            Assert.True(server.Start(), "port " + GameConsts.port + " is taken (a host running?)");
            return server;
        }

        /// <summary>Quits the running game, stops the server (if any) and clears the player and the facade.</summary>
        public static void QuitGame(StandInServer server)
        {
            Application.Quit();
            server?.Stop();
            HeadlessPlayer.Reset();
            Facade.Reset();
        }

        /// <summary>
        /// Plays frames (and lets the network threads run, sleep milliseconds a frame) until the condition holds
        /// or the time is up.
        /// </summary>
        public static bool Until(Func<bool> condition, int seconds = 15, int sleep = 5)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }
                HeadlessPlayer.Frame(FrameTime);
                Thread.Sleep(sleep);
            }
            return true;
        }

        /// <summary>The object at that path under UIRoot, active or not.</summary>
        public static Transform UI(string path)
        {
            return GameObject.Find("UIRoot").transform.Find(path);
        }

        /// <summary>The active object of that name or path under UIRoot, as the host's commands find it.</summary>
        public static GameObject Find(string nameOrPath)
        {
            return Below(GameObject.Find("UIRoot").transform, nameOrPath);
        }

        public static GameObject Below(Transform parent, string nameOrPath)
        {
            Transform byPath = parent.Find(nameOrPath);
            if (byPath != null && byPath.gameObject.activeInHierarchy)
            {
                return byPath.gameObject;
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.gameObject.activeInHierarchy)
                {
                    GameObject found = child.name == nameOrPath ? child.gameObject : Below(child, nameOrPath);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public static void Click(string name)
        {
            Assert.True(HeadlessInput.Click(Find(name)), "no active " + name + " to click");
        }

        public static void Type(string name, string text)
        {
            Assert.True(HeadlessInput.Type(Find(name), text), "no active " + name + " to type in");
        }

        public static string TextOf(string name)
        {
            return Find(name).GetComponent<Text>().text;
        }

        /// <summary>From the login choice as a new guest, clicking through the intro pictures, up to the home screen.</summary>
        public static void GuestThroughThePicturesToHome()
        {
            Click("TouristBtn");
            Assert.True(Until(() =>
            {
                if (Find("NovicePic") != null)
                {
                    Click("NovicePic");
                }
                return Find("HomeUI") != null;
            }, 30));
        }
    }
}
