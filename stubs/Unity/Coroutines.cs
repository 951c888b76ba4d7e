// Stand-in for the Unity engine (headless): Coroutine, yield instructions, and the coroutine and Invoke scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal bool _done;
        internal CoroutineRunner.Wait _wait;
        internal int _waitFrame;
        internal float _waitUntil;
        internal object _waitObject;
        internal Coroutine _child;
        internal readonly List<Coroutine> _waiters = new List<Coroutine>();

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }

        // FishConfig.RandomAniInterval is a double; Unity has only the float form.
        public WaitForSeconds(double seconds) : this((float)seconds)
        {
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    internal static class CoroutineRunner
    {
        internal enum Wait
        {
            None,
            NextFrame,
            Seconds,
            Child,
            Condition
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
        }

        private static readonly List<Coroutine> s_running = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner._destroyed || owner._gameObject._isPrefab || !owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { _owner = owner, _routine = routine };
            s_running.Add(co);
            Step(co);
            return co;
        }

        // Advances the routine to its next yield and records what it waits for.
        private static void Step(Coroutine co)
        {
            while (!co._done)
            {
                co._wait = Wait.None;
                bool moved;
                try
                {
                    moved = co._routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co._owner);
                    moved = false;
                }
                if (co._done)
                {
                    return;
                }
                if (!moved)
                {
                    Finish(co);
                    return;
                }
                object y = co._routine.Current;
                co._waitFrame = UnityEngine.Time.frameCount;
                switch (y)
                {
                    case null:
                        co._wait = Wait.NextFrame;
                        return;
                    case WaitForSeconds ws:
                        co._wait = Wait.Seconds;
                        co._waitUntil = UnityEngine.Time.time + ws._seconds;
                        return;
                    case Coroutine other:
                        if (other._done)
                        {
                            co._wait = Wait.NextFrame;
                            return;
                        }
                        co._wait = Wait.Child;
                        other._waiters.Add(co);
                        return;
                    case CustomYieldInstruction _:
                    case AsyncOperation _:
                        co._wait = Wait.Condition;
                        co._waitObject = y;
                        return;
                    case IEnumerator nested:
                        Coroutine child = new Coroutine { _owner = co._owner, _routine = nested };
                        co._child = child;
                        s_running.Add(child);
                        Step(child);
                        if (child._done)
                        {
                            co._child = null;
                            continue;
                        }
                        co._wait = Wait.Child;
                        child._waiters.Add(co);
                        return;
                    default:
                        co._wait = Wait.NextFrame;
                        return;
                }
            }
        }

        private static void Finish(Coroutine co)
        {
            if (co._done)
            {
                return;
            }
            co._done = true;
            s_running.Remove(co);
            Coroutine[] waiters = co._waiters.ToArray();
            co._waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (!w._done && w._wait == Wait.Child)
                {
                    w._child = null;
                    Step(w);
                }
            }
        }

        private static void Kill(Coroutine co)
        {
            if (co == null || co._done)
            {
                return;
            }
            co._done = true;
            s_running.Remove(co);
            co._waiters.Clear();
            Kill(co._child);
        }

        // Waits end after Update, on a later frame than the yield.
        private static bool IsReady(Coroutine co)
        {
            if (co._waitFrame >= UnityEngine.Time.frameCount)
            {
                return false;
            }
            switch (co._wait)
            {
                case Wait.NextFrame:
                    return true;
                case Wait.Seconds:
                    return UnityEngine.Time.time >= co._waitUntil;
                case Wait.Condition:
                    if (co._waitObject is CustomYieldInstruction c)
                    {
                        try
                        {
                            return !c.keepWaiting;
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                            return true;
                        }
                    }
                    return ((AsyncOperation)co._waitObject).isDone;
                default:
                    return false;
            }
        }

        // Resumes every coroutine whose wait is over (called after Update).
        public static void Resume()
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                if (co._done)
                {
                    continue;
                }
                MonoBehaviour owner = co._owner;
                if (owner._destroyed || !owner._gameObject.activeInHierarchy)
                {
                    Kill(co);
                    continue;
                }
                if (IsReady(co))
                {
                    Step(co);
                }
            }
        }

        public static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine._owner == owner)
            {
                Kill(routine);
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                if ((object)co._owner == owner)
                {
                    Kill(co);
                }
            }
        }

        public static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            // Only a rate of exactly 0 is refused here, with a logged error and nothing scheduled.
            // A negative rate is accepted, and RunInvokes then calls it once and drops it. Unity
            // throws for any rate at or below 0.00001 other than 0, and treats 0 as a single
            // delayed call.
            if (repeat == 0f)
            {
                Debug.LogError("Invoke repeat rate has to be larger than 0.00001F)");
                return;
            }
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = UnityEngine.Time.time + Math.Max(0f, delay), Repeat = repeat });
        }

        public static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(e => (object)e.Owner == owner && (method == null || e.Method == method));
        }

        public static void RunInvokes()
        {
            float now = UnityEngine.Time.time;
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.Owner._destroyed)
                {
                    s_invokes.Remove(e);
                    continue;
                }
                if (now < e.Time || !s_invokes.Contains(e) || !e.Owner._gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Time += e.Repeat;
                }
                else
                {
                    s_invokes.Remove(e);
                }
                MessageTable.Call(e.Owner, e.Method, null, out bool found);
                if (!found)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                }
            }
        }

        public static void Clear()
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                Kill(co);
            }
            s_running.Clear();
            s_invokes.Clear();
        }
    }
}
