using System;

namespace FishRun
{
    /// <summary>
    /// A callback field that may be left unset: SafeInvoke on a null SafeAction does nothing.
    /// Made from an Action&lt;T&gt; with an explicit cast (a null Action gives a null SafeAction).
    /// </summary>
    public class SafeAction<T>
    {
        private readonly Action<T> _action;

        private SafeAction(Action<T> action)
        {
            _action = action;
        }

        public static explicit operator SafeAction<T>(Action<T> action)
        {
            return action == null ? null : new SafeAction<T>(action);
        }

        internal void Invoke(T arg)
        {
            _action(arg);
        }
    }

    public static class SafeActionExtensions
    {
        /// <summary>
        /// Calls the wrapped callback with arg, or does nothing if action is null.
        /// </summary>
        public static void SafeInvoke<T>(this SafeAction<T> action, T arg)
        {
            if (action != null)
            {
                action.Invoke(arg);
            }
        }
    }
}
