// Not a Unity API: the entry point through which the headless host plays Unity's part (start-up calls, frames, quit).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class HeadlessPlayer
    {
        // True once Application.Quit has run: OnApplicationQuit was sent and the scene was torn down.
        public static bool QuitRequested => PlayerLoopCore.QuitRequested;

        // Calls the static methods marked [RuntimeInitializeOnLoadMethod] in the assemblies, in Unity's load-type order:
        // those that run before the scene loads (beforeSceneLoad = true: BeforeSceneLoad and earlier types) or those
        // that run after it (false: AfterSceneLoad, the attribute's default).
        public static void CallRuntimeInitializeMethods(bool beforeSceneLoad, params Assembly[] assemblies)
        {
            if (beforeSceneLoad)
            {
                CallMethods(0, 3, assemblies);
            }
            else
            {
                CallMethods(4, 4, assemblies);
            }
        }

        private static void CallMethods(int firstOrder, int lastOrder, Assembly[] assemblies)
        {
            List<KeyValuePair<int, MethodInfo>> methods = new List<KeyValuePair<int, MethodInfo>>();
            foreach (Assembly assembly in assemblies)
            {
                foreach (Type type in TypeLookup.TypesOf(assembly))
                {
                    foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        RuntimeInitializeOnLoadMethodAttribute a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (a != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                        {
                            methods.Add(new KeyValuePair<int, MethodInfo>(Order(a.loadType), m));
                        }
                    }
                }
            }
            List<KeyValuePair<int, MethodInfo>> sorted = new List<KeyValuePair<int, MethodInfo>>();
            for (int order = firstOrder; order <= lastOrder; order++)
            {
                foreach (KeyValuePair<int, MethodInfo> m in methods)
                {
                    if (m.Key == order)
                    {
                        sorted.Add(m);
                    }
                }
            }
            foreach (KeyValuePair<int, MethodInfo> m in sorted)
            {
                try
                {
                    m.Value.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static int Order(RuntimeInitializeLoadType type)
        {
            switch (type)
            {
                case RuntimeInitializeLoadType.SubsystemRegistration: return 0;
                case RuntimeInitializeLoadType.AfterAssembliesLoaded: return 1;
                case RuntimeInitializeLoadType.BeforeSplashScreen: return 2;
                case RuntimeInitializeLoadType.BeforeSceneLoad: return 3;
                default: return 4;
            }
        }

        // One player-loop frame: Time advances by deltaTime (seconds, times Time.timeScale for the scaled clock), then
        // Start, FixedUpdate steps of Time.fixedDeltaTime, Update, coroutines, Invoke timers, LateUpdate,
        // end-of-frame coroutines and the deferred destroys (OnDestroy).
        public static void Frame(float deltaTime) => PlayerLoopCore.Frame(deltaTime);

        // Plays a scene load: destroys the root objects not marked DontDestroyOnLoad, names the active scene, runs build
        // (which creates the scene's objects; their Awake/OnEnable wait) and then sends Awake and OnEnable to the new
        // active objects in creation order, as Unity does once a scene's objects all exist. Start follows on the next Frame.
        public static void BuildScene(string sceneName, Action build)
        {
            PlayerLoopCore.DestroyRoots(true);
            SceneManagement.SceneManager.SetActive(sceneName);
            PlayerLoopCore.BuildScene(build);
        }

        // Destroys every object (OnDisable/OnDestroy), drops coroutines, timers, the Resources cache and the loaded PlayerPrefs
        // (re-read from the file on next use), and resets Time and the quit flag.
        public static void Reset()
        {
            PlayerLoopCore.Reset();
            Resources.ClearCache();
            PlayerPrefs.Unload();
            SceneManagement.SceneManager.SetActive("");
        }
    }
}
