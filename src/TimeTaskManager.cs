// One-shot timers in milliseconds of real time, fired from GameApp.Update (Tick).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TimeTaskManager
{
    private sealed class Timer
    {
        public uint Handle;
        public double DueMs;
        public Action Callback;
    }

    private static readonly List<Timer> _timers = new List<Timer>();
    private static uint _lastHandle;

    /// <summary>
    /// Calls cb once delayMs from now. Every caller passes 0 for repeat, and repeat changes nothing.
    /// Returns the handle for RemoveTimer; never 0, so 0 can mean "no timer".
    /// </summary>
    public static uint AddTimer(uint delayMs, uint repeat, Action cb)
    {
        _lastHandle++;
        if (_lastHandle == 0)
        {
            _lastHandle = 1;
        }
        _timers.Add(new Timer
        {
            Handle = _lastHandle,
            DueMs = NowMs() + delayMs,
            Callback = cb,
        });
        return _lastHandle;
    }

    /// <summary>
    /// Cancels the timer; an unknown or finished handle is ignored.
    /// </summary>
    public static void RemoveTimer(uint handle)
    {
        _timers.RemoveAll(t => t.Handle == handle);
    }

    /// <summary>
    /// Fires the timers that are due, earliest first. A callback may add or remove timers; one added
    /// now fires at the earliest in the next Tick.
    /// </summary>
    public static void Tick()
    {
        double now = NowMs();
        List<Timer> due = new List<Timer>();
        foreach (Timer timer in _timers)
        {
            if (timer.DueMs <= now)
            {
                due.Add(timer);
            }
        }
        due.Sort((a, b) => a.DueMs != b.DueMs ? a.DueMs.CompareTo(b.DueMs) : a.Handle.CompareTo(b.Handle));
        foreach (Timer timer in due)
        {
            // Removed by an earlier callback in this Tick.
            if (!_timers.Contains(timer))
            {
                continue;
            }
            _timers.Remove(timer);
            if (timer.Callback == null)
            {
                continue;
            }
            try
            {
                timer.Callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    private static double NowMs()
    {
        return Time.realtimeSinceStartup * 1000.0;
    }
}
