// The base of every UI view (screens and list items): finds its children by name and binds their clicks to a handler.
using System;
using System.Reflection;
using Framework.UI;
using Framework.Utils;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A view is a prefab loaded by its RESOURCE_NAME (UIManager). Its mediator calls InitUI and then
/// BindButtons. Children are looked up by name, case-insensitive, including inactive ones and the
/// view's root itself.
/// </summary>
public abstract class UIBase : MonoBehaviour
{
    /// <summary>
    /// The prefab path under Resources. Each view declares its own; empty here means "the class
    /// name" (UIManager).
    /// </summary>
    public const string RESOURCE_NAME = "";

    private GObjectFindTool _finder;

    /// <summary>
    /// Rebuilds the name table, so children added since the last look-up are found. Overrides that
    /// skip the base call still work: the table is built on first use.
    /// </summary>
    public virtual void InitUI()
    {
        _finder = GObjectFindTool.Create(gameObject);
    }

    protected GameObject GetObj(string name)
    {
        if (_finder == null)
        {
            _finder = GObjectFindTool.Create(gameObject);
        }
        GameObject obj = _finder.GetObject(name);
        if (obj == null && !string.IsNullOrEmpty(name))
        {
            // A miss may be a child created after the table was built (or one that was destroyed):
            // look again once.
            _finder.RegObject(gameObject);
            obj = _finder.GetObject(name);
        }
        return obj;
    }

    protected T GetCom<T>(string name) where T : Component
    {
        GameObject obj = GetObj(name);
        return obj == null ? null : obj.GetComponent<T>();
    }

    /// <summary>
    /// Binds a click on each named child to the handler's method prefix + name, which takes a
    /// PointerEventData (or nothing) and may be private. A later bind of the same child replaces the
    /// earlier one. A missing child or method is logged and skipped.
    /// </summary>
    public void BindButtons(object handler, string[] names, string prefix = "OnClick")
    {
        if (handler == null || names == null)
        {
            return;
        }
        foreach (string name in names)
        {
            GameObject obj = GetObj(name);
            if (obj == null)
            {
                Debug.LogWarning(GetType().Name + ".BindButtons: no child named " + name);
                continue;
            }
            Action<PointerEventData> click = FindClickHandler(handler, prefix + name);
            if (click == null)
            {
                Debug.LogWarning(GetType().Name + ".BindButtons: " + handler.GetType().Name + " has no method " + prefix + name);
                continue;
            }
            UIEvent.Get(obj).onClickSimple = click;
        }
    }

    public void BindButtons(object handler, string prefix, params string[] names)
    {
        BindButtons(handler, names, prefix);
    }

    /// <summary>
    /// Puts this view under parent, keeping the local position, rotation and scale it has in its
    /// prefab (the UI way of parenting).
    /// </summary>
    public void SetParent(Transform parent)
    {
        transform.SetParent(parent, false);
    }

    private static Action<PointerEventData> FindClickHandler(object handler, string methodName)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = handler.GetType(); type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                if (method.Name != methodName || method.IsGenericMethodDefinition || method.ReturnType != typeof(void))
                {
                    continue;
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(typeof(PointerEventData)))
                {
                    return (Action<PointerEventData>)Delegate.CreateDelegate(typeof(Action<PointerEventData>), handler, method);
                }
                if (parameters.Length == 0)
                {
                    Action call = (Action)Delegate.CreateDelegate(typeof(Action), handler, method);
                    return data => call();
                }
            }
        }
        return null;
    }
}
