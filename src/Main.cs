// The game's frame: started by AppBase, it creates the handlers and binders, and each frame dispatches the queued
// messages, updates the processes and drives the scene lifecycle.
using System;
using System.Collections.Generic;
using System.Reflection;
using AsyncFramework;
using Framework;
using Framework.Message;
using Framework.Queue;
using Framework.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Everything here runs on the main thread, from the Update of a hidden object that survives scene
/// loads (MainDriver). Each frame: the messages queued before the frame began go to their handlers,
/// the finished background steps of async tasks go on, then every process updates, then a requested
/// scene change happens and the current scene updates.
/// </summary>
public static class Main
{
    /// <summary>
    /// The Unity scene the game boots in; it holds the UI root and the managers, and stays loaded.
    /// </summary>
    public const string BOOT_SCENE = "Main";

    private static bool _started;
    private static MainDriver _driver;

    private static readonly List<IUpdate> _processes = new List<IUpdate>();
    private static readonly List<HandlerBase> _handlers = new List<HandlerBase>();
    private static readonly List<BinderBase> _binders = new List<BinderBase>();

    private static SceneBase _currentScene;
    private static Func<SceneBase> _nextScene;
    /// <summary>
    /// The extra Unity scene loaded for the current scene, or null while only the boot scene is.
    /// </summary>
    private static string _loadedHostScene;
    /// <summary>
    /// The frame a host scene load was started in; OnCreateComplete waits for a later frame, as
    /// Unity's LoadScene finishes in the next one. -1 when nothing is loading.
    /// </summary>
    private static int _hostLoadFrame = -1;

    public static SceneBase currentScene
    {
        get { return _currentScene; }
    }

    /// <summary>
    /// Called from AppBase.Awake. Sets up the frame driver and the UI root, then creates one
    /// instance of every BinderBase and HandlerBase subclass, so their commands and message ids are
    /// registered before the app sends "Game.StartUp".
    /// </summary>
    public static void Start(AppBase app)
    {
        if (_started)
        {
            Debug.LogWarning("Main.Start: the game is already started");
            return;
        }
        _started = true;

        GameObject driverObject = new GameObject("MainDriver");
        driverObject.hideFlags = HideFlags.HideInHierarchy;
        UnityEngine.Object.DontDestroyOnLoad(driverObject);
        _driver = driverObject.AddComponent<MainDriver>();

        UIManager.Init();
        CreateFrameworkObjects();
    }

    /// <summary>
    /// Called from AppBase.OnApplicationQuit: ends the current scene, closes every view, removes the
    /// binders' commands and all message callbacks, and drops the queued messages and processes.
    /// The network connection is left to the app.
    /// </summary>
    public static void Destroy()
    {
        if (!_started)
        {
            return;
        }
        SceneBase scene = _currentScene;
        _currentScene = null;
        _nextScene = null;
        _hostLoadFrame = -1;
        _loadedHostScene = null;
        if (scene != null)
        {
            Guard(scene.RunDestroy);
        }
        UIManager.CloseAll();

        foreach (BinderBase binder in _binders)
        {
            binder.UnbindCommands();
        }
        _binders.Clear();
        _handlers.Clear();
        Singleton<MessageDispatcher>.Instance.Clear();
        MessageQueue.Instance.Clear();
        _processes.Clear();

        if (_driver)
        {
            UnityEngine.Object.Destroy(_driver.gameObject);
        }
        _driver = null;
        _started = false;
    }

    /// <summary>
    /// Asks for scene T. The change happens in Main's next scene step (this frame when called from
    /// a message handler or a process), so the caller finishes first. A later call in the same
    /// frame wins.
    /// </summary>
    public static void ChangeScene<T>() where T : SceneBase, new()
    {
        _nextScene = () => new T();
    }

    /// <summary>
    /// Registers p for an Update call every frame; adding it twice has no effect.
    /// </summary>
    public static void AddProcess(IUpdate p)
    {
        if (p != null && !_processes.Contains(p))
        {
            _processes.Add(p);
        }
    }

    public static void RemoveProcess(IUpdate p)
    {
        _processes.Remove(p);
    }

    /// <summary>
    /// One frame of the game's framework (MainDriver.Update).
    /// </summary>
    internal static void Tick()
    {
        DispatchMessages();
        ContinueAsyncTasks();
        UpdateProcesses();
        UpdateScene();
    }

    /// <summary>
    /// Only the messages already queued: those queued while dispatching (the local server's
    /// replies) wait for the next frame.
    /// </summary>
    private static void DispatchMessages()
    {
        MessageQueue queue = MessageQueue.Instance;
        MessageDispatcher dispatcher = Singleton<MessageDispatcher>.Instance;
        int count = queue.Count;
        for (int i = 0; i < count; i++)
        {
            IMessage message;
            if (!queue.TryDequeue(out message))
            {
                break;
            }
            dispatcher.Dispatch(message);
        }
    }

    /// <summary>
    /// The main-thread side of AsyncManager: a task whose background step has finished continues
    /// here (its AfterAsync step).
    /// </summary>
    private static void ContinueAsyncTasks()
    {
        IInternalMessage message;
        while ((message = SystemMessageQueue.Instance.Poll()) != null)
        {
            AsyncTaskMessage taskMessage = message as AsyncTaskMessage;
            if (message.GetMessageId() != AsyncTaskMessage.ASYNC_MESSAGE_ID || taskMessage == null)
            {
                continue;
            }
            if (taskMessage.State == AsyncState.DoAsync)
            {
                // A background step that asks for another background step would loop for ever.
                Debug.LogError("asyncTask " + taskMessage.AsyncTask.GetType().FullName + " [DoAsyncTask] infinite loop.");
                continue;
            }
            IAsyncTask task = taskMessage.AsyncTask;
            AsyncState state = taskMessage.State;
            Guard(() => AsyncManager.Instance.ExecuteAsyncTask(state, task));
        }
    }

    private static void UpdateProcesses()
    {
        foreach (IUpdate process in _processes.ToArray())
        {
            // One removed by an earlier process this frame is skipped.
            if (_processes.Contains(process))
            {
                Guard(process.Update);
            }
        }
    }

    private static void UpdateScene()
    {
        if (_nextScene != null)
        {
            Func<SceneBase> create = _nextScene;
            _nextScene = null;
            SwitchScene(create);
        }
        SceneBase scene = _currentScene;
        if (scene == null)
        {
            return;
        }
        if (_hostLoadFrame >= 0)
        {
            if (Time.frameCount <= _hostLoadFrame)
            {
                return;
            }
            _hostLoadFrame = -1;
            Guard(scene.RunCreateComplete);
        }
        Guard(scene.RunUpdate);
    }

    /// <summary>
    /// Old scene's OnDestroy, its views closed (not the persistent ones), the loading screen up, new
    /// scene's OnCreate, its host Unity scene loaded, then OnCreateComplete (at once when the host
    /// scene is already there, else in the next frame).
    /// </summary>
    private static void SwitchScene(Func<SceneBase> create)
    {
        SceneBase old = _currentScene;
        _currentScene = null;
        _hostLoadFrame = -1;
        if (old != null)
        {
            Guard(old.RunDestroy);
        }
        UIManager.CloseSceneUIs();

        SceneBase scene = create();
        _currentScene = scene;
        UIManager.ShowLoading(true);
        Guard(scene.RunCreate);

        LoadHostScene(scene.hostScene);
        if (_hostLoadFrame < 0)
        {
            Guard(scene.RunCreateComplete);
        }
    }

    /// <summary>
    /// The boot scene stays loaded: a scene's own Unity scene (the battle arena, the tutorial map)
    /// is loaded on top of it, so the UI root, the managers and the objects made before the change
    /// (such as the GameController seeded by the match) live on.
    /// </summary>
    private static void LoadHostScene(string name)
    {
        if (string.IsNullOrEmpty(name) || name == BOOT_SCENE)
        {
            // Back on the boot scene: the extra scene is no longer wanted. The scene's OnDestroy has
            // already cleared what it built there.
            _loadedHostScene = null;
            return;
        }
        if (name == _loadedHostScene)
        {
            return;
        }
        _loadedHostScene = name;
        SceneManager.LoadScene(name, LoadSceneMode.Additive);
        _hostLoadFrame = Time.frameCount;
    }

    private static void CreateFrameworkObjects()
    {
        ReflectionManager reflection = Singleton<ReflectionManager>.Instance;
        foreach (Type type in reflection.GetTypes(typeof(BinderBase)))
        {
            BinderBase binder = CreateInstance(type) as BinderBase;
            if (binder != null)
            {
                _binders.Add(binder);
            }
        }
        foreach (Type type in reflection.GetTypes(typeof(HandlerBase)))
        {
            HandlerBase handler = CreateInstance(type) as HandlerBase;
            if (handler != null)
            {
                _handlers.Add(handler);
            }
        }
    }

    private static object CreateInstance(Type type)
    {
        try
        {
            return Activator.CreateInstance(type, true);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException ?? e);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return null;
    }

    /// <summary>
    /// Runs one step of the frame; an exception is logged, as Unity logs one thrown from Update, and
    /// the rest of the frame goes on.
    /// </summary>
    private static void Guard(Action step)
    {
        try
        {
            step();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }
}
