/*
 * Static helpers that forward command, proxy, mediator and notification calls to the PureMVC
 * Facade.Instance, plus InitManager, which creates and initialises the shared DManager. Proxy
 * lookups get their key from a public static NAME field on the proxy type, read by reflection. The
 * generic SendNotification uses the command class's simple name as the notification name, so that
 * name must match the one the command was registered under.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 全局静态的，
/// 负责生成和销毁所有全局管理器类的实例；
/// 根据游戏流程进行全局管理器类的初始化；
/// 提供对框架“IOC”的访问方法，为到框架的接口提供静态方法，以简化调用。
/// </summary>
public static class AppFacade
{
    public static DManager DManager;

    public static void InitManager()
    {
        DManager = new DManager();
        // InitManager runs before InitAtomManager on the new instance; calling
        // AppFacade.InitManager again replaces the DManager reference with a fresh one.
        DManager.InitManager();
        DManager.InitAtomManager();
    }

    #region Command类相关

    //注册Command
    public static void RegisterCommand(string notificationName, Type commandType)
    {
        Facade.Instance.RegisterCommand(notificationName, commandType);
    }

    //移除注册的Command
    public static void RemoveCommand(string notificationName)
    {
        Facade.Instance.RemoveCommand(notificationName);
    }

    #endregion


    #region Proxy相关

    //注册Proxy
    public static void RegisterProxy(IProxy proxy)
    {
        Facade.Instance.RegisterProxy(proxy);
    }

    //获取Proxy
    //使用：AppFacade.RetrieveProxy<ModuleAccountProxy>()
    //或：((ModuleAccountProxy)AppFacade.RetrieveProxy<ModuleAccountProxy>()).xxx

    public static T RetrieveProxy<T>() where T : IProxy
    {
        Type t = typeof(T);
        // Type.GetField returns null when T has no public static NAME field, and this line then
        // throws a NullReferenceException, so every proxy type used here needs that field.
        string name = t.GetField("NAME").GetValue(null).ToString();
        return (T)Facade.Instance.RetrieveProxy(name);
    }

    //移除Proxy
    public static void RemoveProxy<T>() where T : IProxy
    {
        Type t = typeof(T);
        string name = t.GetField("NAME").GetValue(null).ToString();
        Facade.Instance.RemoveProxy(name);
    }

    #endregion


    #region Mediator相关

    //注册Mediator
    public static void RegisterMediator(IMediator mediator)
    {
        Facade.Instance.RegisterMediator(mediator);
    }

    //获取Mediator
    public static IMediator RetrieveMediator(string mediatorName)
    {
        return Facade.Instance.RetrieveMediator(mediatorName);
    }

    //移除Mediator
    public static IMediator RemoveMediator(string mediatorName)
    {
        return Facade.Instance.RemoveMediator(mediatorName);
    }

    //检测Mediator是否注册过
    public static bool HasMediator(string mediatorName)
    {
        return Facade.Instance.HasMediator(mediatorName);
    }

    #endregion


    #region Notification相关

    //发送消息，出发对应的Command
    public static void SendNotification(string name, object body = null, string type = null)
    {
        Facade.Instance.SendNotification(name, body, type);
    }

    //发送运行时注册Command的消息，出发对应的Command
    public static void SendNotification<T>(object body = null, string type = null) where T : ICommand, new()
    {
        var commandType = typeof(T);
        // Type.Name leaves out the namespace, so a command class Foo in any namespace sends the
        // notification "Foo". The command runs only if it was registered under that same string.
        string commandName = commandType.Name;
        Facade.Instance.SendNotification(commandName, body, type);
    }


    #endregion

}
