// Stand-in for PureMVC (single-core): the interfaces the game's mediators, proxies and commands use.
using System;
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    /// <summary>
    /// PureMVC's INotification also has a Type property, which this stub omits.
    /// </summary>
    public interface INotification
    {
        string Name { get; }
        object Body { get; set; }
    }

    public interface INotifier
    {
        void SendNotification(string notificationName, object body, string type);
    }

    public interface ICommand
    {
        void Execute(INotification notification);
    }

    public interface IMediator : INotifier
    {
        string MediatorName { get; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }

    public interface IProxy : INotifier
    {
        string ProxyName { get; }
        object Data { get; set; }
        void OnRegister();
        void OnRemove();
    }

    public interface IFacade : INotifier
    {
        void RegisterCommand(string notificationName, Type commandType);
        void RemoveCommand(string notificationName);
        void RegisterProxy(IProxy proxy);
        IProxy RetrieveProxy(string proxyName);
        IProxy RemoveProxy(string proxyName);
        void RegisterMediator(IMediator mediator);
        IMediator RetrieveMediator(string mediatorName);
        IMediator RemoveMediator(string mediatorName);
        bool HasMediator(string mediatorName);
    }
}
