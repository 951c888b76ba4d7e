// Stand-in for PureMVC (single-core): Facade with its command, proxy and mediator maps, and the base classes.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        /// <summary>
        /// The type argument is dropped, unlike PureMVC's Notification, which keeps it in its Type
        /// property.
        /// </summary>
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; }
        public object Body { get; set; }
    }

    // One process-wide facade. Observers of a notification run in the order they were added
    // (commands when registered, mediators when registered); a send works on a copy of the list.
    public class Facade : IFacade
    {
        private static Facade _instance;
        private static readonly object _lock = new object();

        private readonly Dictionary<string, Type> _commands = new Dictionary<string, Type>();
        private readonly Dictionary<string, IProxy> _proxies = new Dictionary<string, IProxy>();
        private readonly Dictionary<string, IMediator> _mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<Observer>> _observers = new Dictionary<string, List<Observer>>();

        private sealed class Observer
        {
            public object Context;
            public Action<INotification> Method;
        }

        protected Facade()
        {
        }

        public static IFacade Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new Facade();
                    }
                    return _instance;
                }
            }
        }

        // Drops the instance with all its maps; the next Instance is a fresh facade (for tests).
        public static void Reset()
        {
            lock (_lock)
            {
                _instance = null;
            }
        }

        public virtual void RegisterCommand(string notificationName, Type commandType)
        {
            if (commandType == null || !typeof(ICommand).IsAssignableFrom(commandType))
            {
                throw new ArgumentException("Not a command type: " + commandType, nameof(commandType));
            }
            if (!_commands.ContainsKey(notificationName))
            {
                AddObserver(notificationName, this, ExecuteCommand);
            }
            _commands[notificationName] = commandType;
        }

        public virtual void RemoveCommand(string notificationName)
        {
            if (_commands.Remove(notificationName))
            {
                RemoveObserver(notificationName, this);
            }
        }

        private void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (_commands.TryGetValue(notification.Name, out commandType))
            {
                var command = (ICommand)Activator.CreateInstance(commandType);
                command.Execute(notification);
            }
        }

        public virtual void RegisterProxy(IProxy proxy)
        {
            _proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public virtual IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            return _proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
        }

        public virtual IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy;
            if (_proxies.TryGetValue(proxyName, out proxy))
            {
                _proxies.Remove(proxyName);
                proxy.OnRemove();
            }
            return proxy;
        }

        public virtual void RegisterMediator(IMediator mediator)
        {
            if (_mediators.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            _mediators[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    AddObserver(name, mediator, mediator.HandleNotification);
                }
            }
            mediator.OnRegister();
        }

        public virtual IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            return _mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
        }

        public virtual IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!_mediators.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            foreach (string name in new List<string>(_observers.Keys))
            {
                RemoveObserver(name, mediator);
            }
            _mediators.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }

        public virtual bool HasMediator(string mediatorName)
        {
            return _mediators.ContainsKey(mediatorName);
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }

        public virtual void NotifyObservers(INotification notification)
        {
            List<Observer> list;
            if (!_observers.TryGetValue(notification.Name, out list))
            {
                return;
            }
            foreach (Observer observer in list.ToArray())
            {
                observer.Method(notification);
            }
        }

        private void AddObserver(string notificationName, object context, Action<INotification> method)
        {
            List<Observer> list;
            if (!_observers.TryGetValue(notificationName, out list))
            {
                list = new List<Observer>();
                _observers[notificationName] = list;
            }
            list.Add(new Observer { Context = context, Method = method });
        }

        private void RemoveObserver(string notificationName, object context)
        {
            List<Observer> list;
            if (_observers.TryGetValue(notificationName, out list))
            {
                list.RemoveAll(o => ReferenceEquals(o.Context, context));
                if (list.Count == 0)
                {
                    _observers.Remove(notificationName);
                }
            }
        }
    }

    public class Notifier : INotifier
    {
        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName)
        {
            Facade.SendNotification(notificationName, null, null);
        }

        public virtual void SendNotification(string notificationName, object body)
        {
            Facade.SendNotification(notificationName, body, null);
        }

        public virtual void SendNotification(string notificationName, object body, string type)
        {
            Facade.SendNotification(notificationName, body, type);
        }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }

    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";

        protected string m_mediatorName;

        /// <summary>
        /// The view component is ignored, whereas PureMVC's Mediator keeps it as ViewComponent.
        /// </summary>
        public Mediator(string mediatorName, object viewComponent = null)
        {
            m_mediatorName = mediatorName ?? NAME;
        }

        public virtual string MediatorName
        {
            get { return m_mediatorName; }
        }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class Proxy : Notifier, IProxy
    {
        public const string NAME = "Proxy";

        protected string m_proxyName;
        protected object m_data;

        public Proxy(string proxyName, object data = null)
        {
            m_proxyName = proxyName ?? NAME;
            m_data = data;
        }

        public virtual string ProxyName
        {
            get { return m_proxyName; }
        }

        public virtual object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
