// Opens and closes the UI views: loads each view's prefab, puts it on its layer under UIRoot and registers its mediator.
using System;
using System.Collections.Generic;
using System.Reflection;
using FishRun;
using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// One open instance per view type. Views shown with closeOnChangeScene (every screen but the
/// persistent debug overlay) are closed by Main when the scene changes. Tips are pooled apart.
/// </summary>
public static class UIManager
{
    private const string ROOT_NAME = "UIRoot";
    private const string LOADING_NAME = "Loading";
    private const int TIP_FONT_SIZE = 30;

    private sealed class OpenUI
    {
        public UIBase View;
        public IMediator Mediator;
        public bool CloseOnChangeScene;
    }

    private static readonly Dictionary<Type, OpenUI> _open = new Dictionary<Type, OpenUI>();
    private static readonly Stack<TipsUI> _tipPool = new Stack<TipsUI>();
    private static GameObject _root;
    private static readonly Transform[] _layers = new Transform[Enum.GetValues(typeof(UILayer)).Length];
    private static GameObject _loading;

    /// <summary>
    /// The camera the UI canvas renders with; null for a screen-space overlay canvas, as Unity's
    /// RectTransformUtility expects.
    /// </summary>
    public static Camera UICamera
    {
        get
        {
            Canvas canvas = Root().GetComponent<Canvas>();
            if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                return null;
            }
            return canvas.worldCamera;
        }
    }

    /// <summary>
    /// Finds "UIRoot" (created with a Canvas when the scene has none) and its layer objects, creating
    /// the missing layers in order.
    /// </summary>
    internal static void Init()
    {
        for (int i = 0; i < _layers.Length; i++)
        {
            GetLayer((UILayer)i);
        }
    }

    /// <summary>
    /// Shows the view TUI on the layer with a new TMediator(view) registered, or returns the view
    /// already open (its mediator is kept). Null when the prefab cannot be loaded.
    /// </summary>
    public static TUI Show<TUI, TMediator>(UILayer layer, bool closeOnChangeScene = true)
        where TUI : UIBase
        where TMediator : IMediator
    {
        OpenUI open;
        if (_open.TryGetValue(typeof(TUI), out open))
        {
            if (open.View)
            {
                open.View.gameObject.SetActive(true);
                open.View.transform.SetAsLastSibling();
                return (TUI)open.View;
            }
            // Destroyed by something else: forget it and build it again.
            Forget(typeof(TUI), open);
        }

        TUI view = Instantiate<TUI>(GetLayer(layer));
        if (view == null)
        {
            return null;
        }

        IMediator mediator = (IMediator)Activator.CreateInstance(typeof(TMediator), new object[] { view });

        _open[typeof(TUI)] = new OpenUI { View = view, Mediator = mediator, CloseOnChangeScene = closeOnChangeScene };
        // Registered before returning, so a notification sent right after Show reaches it.
        AppFacade.RegisterMediator(mediator);
        return view;
    }

    /// <summary>
    /// Removes the view's mediator (OnRemove runs) and destroys the view. Nothing happens when it
    /// is not open.
    /// </summary>
    public static void Close<T>() where T : UIBase
    {
        Close(typeof(T));
    }

    /// <summary>
    /// A new instance of the view's prefab, not parented and not initialised: the caller parents it
    /// and calls InitUI. Null (logged) when the prefab cannot be loaded.
    /// </summary>
    public static T Create<T>() where T : UIBase
    {
        return Instantiate<T>(null);
    }

    /// <summary>
    /// A short white tip on the top layer, which fades out on its own and comes back to the pool.
    /// </summary>
    public static void ShowTips(string content)
    {
        TipsUI tip = null;
        while (tip == null && _tipPool.Count > 0)
        {
            tip = _tipPool.Pop();
        }
        if (tip == null)
        {
            tip = Create<TipsUI>();
            if (tip == null)
            {
                Debug.Log("[tip] " + content);
                return;
            }
        }
        tip.SetParent(GetLayer(UILayer.TOP_LAYER));
        tip.gameObject.SetActive(true);
        tip.transform.SetAsLastSibling();
        tip.InitUI();
        tip.ShowTips(content, Color.white, TIP_FONT_SIZE);
    }

    /// <summary>
    /// Hides a tip whose time is over and keeps it for the next ShowTips.
    /// </summary>
    public static void RecyleOneTip(TipsUI tip)
    {
        if (tip == null || _tipPool.Contains(tip))
        {
            return;
        }
        tip.gameObject.SetActive(false);
        _tipPool.Push(tip);
    }

    /// <summary>
    /// Closes the views of the scene being left (Main.ChangeScene), keeping those shown with
    /// closeOnChangeScene false.
    /// </summary>
    internal static void CloseSceneUIs()
    {
        List<Type> toClose = new List<Type>();
        foreach (KeyValuePair<Type, OpenUI> pair in _open)
        {
            if (pair.Value.CloseOnChangeScene || !pair.Value.View)
            {
                toClose.Add(pair.Key);
            }
        }
        foreach (Type type in toClose)
        {
            Close(type);
        }
    }

    internal static void CloseAll()
    {
        foreach (Type type in new List<Type>(_open.Keys))
        {
            Close(type);
        }
        while (_tipPool.Count > 0)
        {
            TipsUI tip = _tipPool.Pop();
            if (tip)
            {
                UnityEngine.Object.Destroy(tip.gameObject);
            }
        }
        ShowLoading(false);
    }

    /// <summary>
    /// The loading screen: an object named "Loading" at the bottom of the top layer, so it covers the
    /// screens and windows while alerts and tips stay above it.
    /// </summary>
    internal static void ShowLoading(bool show)
    {
        if (!show)
        {
            if (_loading)
            {
                _loading.SetActive(false);
            }
            return;
        }
        if (!_loading)
        {
            _loading = new GameObject(LOADING_NAME, typeof(RectTransform));
            _loading.transform.SetParent(GetLayer(UILayer.TOP_LAYER), false);
        }
        _loading.SetActive(true);
        _loading.transform.SetAsFirstSibling();
    }

    private static void Close(Type type)
    {
        OpenUI open;
        if (!_open.TryGetValue(type, out open))
        {
            return;
        }
        Forget(type, open);
        if (open.View)
        {
            UnityEngine.Object.Destroy(open.View.gameObject);
        }
    }

    private static void Forget(Type type, OpenUI open)
    {
        _open.Remove(type);
        AppFacade.RemoveMediator(open.Mediator.MediatorName);
    }

    private static T Instantiate<T>(Transform parent) where T : UIBase
    {
        string resource = ResourceName(typeof(T));
        GameObject prefab = Resources.Load<GameObject>(resource);
        if (prefab == null)
        {
            Debug.LogError("UIManager: no view " + resource + " for " + typeof(T).Name);
            return null;
        }
        GameObject go = parent == null
            ? UnityEngine.Object.Instantiate(prefab)
            : UnityEngine.Object.Instantiate(prefab, parent, false);
        go.name = prefab.name;
        T view = go.GetComponent<T>();
        if (view == null)
        {
            // The prefab lists no script: the view class is the one asked for.
            view = go.AddComponent<T>();
        }
        return view;
    }

    /// <summary>
    /// The view's own RESOURCE_NAME constant, read the way AppFacade reads NAME; the class name when
    /// the view declares none.
    /// </summary>
    private static string ResourceName(Type type)
    {
        FieldInfo field = type.GetField("RESOURCE_NAME", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        string name = field == null ? null : field.GetValue(null) as string;
        return string.IsNullOrEmpty(name) ? type.Name : name;
    }

    private static GameObject Root()
    {
        if (!_root)
        {
            _root = GameObject.Find(ROOT_NAME);
            if (!_root)
            {
                _root = new GameObject(ROOT_NAME, typeof(RectTransform));
                _root.AddComponent<Canvas>();
            }
        }
        return _root;
    }

    private static Transform GetLayer(UILayer layer)
    {
        int index = (int)layer;
        if (_layers[index] && _layers[index].parent == Root().transform)
        {
            return _layers[index];
        }
        Transform root = Root().transform;
        string name = layer.ToString();
        Transform found = root.Find(name);
        if (found == null)
        {
            found = new GameObject(name, typeof(RectTransform)).transform;
            found.SetParent(root, false);
        }
        _layers[index] = found;
        return found;
    }
}
