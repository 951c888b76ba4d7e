// The base of the server-message handlers: each registers its message ids when Main creates it at start.
using System;
using Framework;
using Framework.Message;

/// <summary>
/// Main creates one instance of every subclass (by reflection, before "Game.StartUp"); nothing else
/// creates them. Messages reach the handlers on the main thread, from Main's frame.
/// </summary>
public abstract class HandlerBase
{
    protected HandlerBase()
    {
        RegisterMessages();
    }

    protected abstract void RegisterMessages();

    protected void RegisterMessage(int msgId, Action<IMessage> handler)
    {
        Singleton<MessageDispatcher>.Instance.RegistMessage(msgId, handler);
    }

    protected void SendNotification(string name, object body = null, string type = null)
    {
        AppFacade.SendNotification(name, body, type);
    }
}
