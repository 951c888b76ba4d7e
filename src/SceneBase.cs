// The base of the game's scenes (login, main, room, battle, newbie); Main drives their lifecycle.
using System;

/// <summary>
/// Lifecycle, as Main.ChangeScene runs it: OnCreate (the scene names its host Unity scene there),
/// then, once that host scene is loaded, OnCreateComplete; then OnUpdate every frame. While
/// canActiveScene is false the loading screen stays up; the first frame it is true the loading
/// screen goes and OnSceneActived runs, once. OnDestroy runs when the next scene replaces this one.
/// </summary>
public abstract class SceneBase
{
    private string _hostScene = Main.BOOT_SCENE;
    private bool _createComplete;
    private bool _actived;

    /// <summary>
    /// The Unity scene this scene runs in; the boot scene "Main" unless OnCreate names another.
    /// </summary>
    public string hostScene
    {
        get { return _hostScene; }
    }

    public bool isActived
    {
        get { return _actived; }
    }

    protected virtual bool canActiveScene
    {
        get { return true; }
    }

    protected virtual void OnCreate()
    {
    }

    protected virtual void OnCreateComplete()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnSceneActived()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Names the Unity scene to load for this scene; no name means the boot scene, where the UI
    /// root and the managers live.
    /// </summary>
    protected void SetHostScene(string sceneName = null)
    {
        _hostScene = string.IsNullOrEmpty(sceneName) ? Main.BOOT_SCENE : sceneName;
    }

    protected void SendNotification(string name, object body = null, string type = null)
    {
        AppFacade.SendNotification(name, body, type);
    }

    internal void RunCreate()
    {
        OnCreate();
    }

    internal void RunCreateComplete()
    {
        _createComplete = true;
        OnCreateComplete();
    }

    /// <summary>
    /// One frame: OnUpdate, then the activation check. Nothing runs before OnCreateComplete.
    /// </summary>
    internal void RunUpdate()
    {
        if (!_createComplete)
        {
            return;
        }
        OnUpdate();
        if (!_actived && canActiveScene)
        {
            _actived = true;
            UIManager.ShowLoading(false);
            OnSceneActived();
        }
    }

    internal void RunDestroy()
    {
        OnDestroy();
    }
}
