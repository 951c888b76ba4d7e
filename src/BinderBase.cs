// The base of the command binders: each maps notification names to PureMVC commands when Main creates it at start.
using System;
using System.Collections.Generic;

/// <summary>
/// Main creates one instance of every subclass before "Game.StartUp" is sent, and removes their
/// commands again in Main.Destroy.
/// </summary>
public abstract class BinderBase
{
    private readonly List<string> _notifications = new List<string>();

    protected BinderBase()
    {
        BindCommands();
    }

    protected abstract void BindCommands();

    protected void RegisterCommand(string notificationName, Type commandType)
    {
        AppFacade.RegisterCommand(notificationName, commandType);
        _notifications.Add(notificationName);
    }

    internal void UnbindCommands()
    {
        foreach (string name in _notifications)
        {
            AppFacade.RemoveCommand(name);
        }
        _notifications.Clear();
    }
}
