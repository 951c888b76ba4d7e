// Stand-in for the Unity engine (headless): UnityEngine.Events (UnityAction delegates and UnityEvent listener lists).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Stub of Unity's listener lists, keeping listeners as plain delegates in call order; unlike
    /// Unity's UnityEvent, it has no persistent (Inspector-set) listeners and no RemoveListener.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call != null)
            {
                _calls.Add(call);
            }
        }

        // Listeners added or removed while the event runs take effect on the next Invoke.
        protected Delegate[] Snapshot()
        {
            return _calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            _calls.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction)call)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Snapshot())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
