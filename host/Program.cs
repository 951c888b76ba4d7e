// The short example that does Unity's part, headless: it builds what scene "Main" holds, runs the
// player loop at about 30 frames a second and passes typed commands from standard input to the UI.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FishRunHost
{
    public static class Program
    {
        const float FrameTime = 1f / 30f;

        static readonly Assembly Game = typeof(FishRun.GameApp).Assembly;

        /// <summary>The GameApp object of scene Main with its settings (globalData, playMode, isShowGateway).</summary>
        public const string SettingsView = "GameApp";

        public static int Main(string[] args)
        {
            // The game's tables are written with '.' decimals, whatever this machine's language is.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The stand-in game server runs in this process unless one already holds its port.
            var server = new GameServer.StandInServer();
            if (!server.Start())
            {
                Console.WriteLine("[host] port " + server.Port + " is taken: using the game server already running there");
            }
            HeadlessPlayer.CallRuntimeInitializeMethods(true, Game);
            HeadlessPlayer.BuildScene("Main", BuildSceneMain);
            HeadlessPlayer.CallRuntimeInitializeMethods(false, Game);

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.Add("quit");
            });
            reader.IsBackground = true;
            reader.Start();

            float waitLeft = 0f;
            while (!HeadlessPlayer.QuitRequested)
            {
                string line;
                if (waitLeft <= 0f && lines.TryTake(out line))
                {
                    waitLeft = Execute(line.Trim());
                }
                HeadlessPlayer.Frame(FrameTime);
                waitLeft -= FrameTime;
                Thread.Sleep((int)(FrameTime * 1000));
            }
            server.Stop();
            Console.WriteLine("[host] quit after " + Time.frameCount + " frames");
            return 0;
        }

        /// <summary>Runs one command; returns the seconds to wait before the next one.</summary>
        static float Execute(string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return 0f;
            }
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string command = parts[0];
            if (command != "wait")
            {
                // A drag holds the finger down until the next command.
                HeadlessInput.Lift();
            }
            GameObject target = parts.Length > 1 ? FindActive(parts[1]) : null;
            bool done = true;
            switch (command)
            {
                case "quit":
                    Application.Quit();
                    break;
                case "wait":
                    return parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1f;
                case "screen":
                    Console.WriteLine(HeadlessInput.Screen(GameObject.Find("UIRoot")));
                    break;
                case "click":
                    done = target != null && HeadlessInput.Click(target);
                    break;
                case "type":
                    done = target != null && HeadlessInput.Type(target, parts.Length > 2 ? parts[2] : "");
                    break;
                case "drag":
                    string[] xy = parts.Length > 2 ? parts[2].Split(' ') : new[] { "0", "0" };
                    done = target != null && HeadlessInput.Drag(target, new Vector2(
                        float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                    break;
                default:
                    Console.WriteLine("[host] commands: click <object>, type <object> <text>, drag <object> <x> <y>, screen, wait <seconds>, quit");
                    return 0f;
            }
            if (!done)
            {
                Console.WriteLine("[host] no active object '" + (parts.Length > 1 ? parts[1] : "") + "' for " + command);
            }
            return 0f;
        }

        /// <summary>An active object by name or path, the UI first; "name#2" is the second active object of that name.</summary>
        static GameObject FindActive(string name)
        {
            int skip = 0;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out skip))
            {
                name = name.Substring(0, hash);
                skip--;
            }
            GameObject ui = GameObject.Find("UIRoot");
            if (ui != null)
            {
                Transform found = FindBelow(ui.transform, name, ref skip);
                if (found != null)
                {
                    return found.gameObject;
                }
            }
            return skip <= 0 ? GameObject.Find(name) : null;
        }

        static Transform FindBelow(Transform parent, string name, ref int skip)
        {
            Transform byPath = name.Contains("/") ? parent.Find(name) : null;
            if (byPath != null && byPath.gameObject.activeInHierarchy)
            {
                return byPath;
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (!child.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (child.name == name && skip-- == 0)
                {
                    return child;
                }
                Transform below = FindBelow(child, name, ref skip);
                if (below != null)
                {
                    return below;
                }
            }
            return null;
        }

        /// <summary>
        /// What scene Main holds: the camera, the EventSystem, the UI canvas with its layers, the
        /// "GameContext" managers (DManager finds them by that name) and the GameApp object, which
        /// comes from the settings view Resources/GameApp (its inspector values). Call it inside
        /// HeadlessPlayer.BuildScene, so that Awake runs once every object exists.
        /// </summary>
        public static void BuildSceneMain()
        {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // The screen fog that GameController switches with the quality setting.
            camera.AddComponent<Fog>();
            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            var uiRoot = new GameObject("UIRoot", typeof(RectTransform));
            uiRoot.AddComponent<Canvas>();
            foreach (UILayer layer in Enum.GetValues(typeof(UILayer)))
            {
                new GameObject(layer.ToString(), typeof(RectTransform)).transform.SetParent(uiRoot.transform, false);
            }
            var context = new GameObject("GameContext");
            context.AddComponent<DataTableManager>();
            context.AddComponent<GameUtilManager>();
            context.AddComponent<CameraManager>();
            context.AddComponent<DBIManager>();
            GameObject settings = Resources.Load<GameObject>(SettingsView);
            if (settings == null)
            {
                throw new InvalidOperationException("no settings view Resources/" + SettingsView + " under " + Application.dataPath);
            }
            GameObject app = UnityEngine.Object.Instantiate(settings);
            app.name = settings.name;
        }
    }
}
