// Repeating tasks of the session, run from GameApp.Update: the ping to the server and the frame-rate report.
using System;
using System.Collections.Generic;
using AutoGen;
using Framework.Network;
using UnityEngine;

/// <summary>
/// Each task runs every interval seconds of real time (not slowed or sped up by Time.timeScale).
/// Adding a task that is already running does nothing, so a reconnect does not double it.
/// </summary>
public class TickTaskManager : Singleton<TickTaskManager>
{
    private const float PING_INTERVAL = 2f;
    private const float FPS_INTERVAL = 1f;

    private sealed class TickTask
    {
        public string Name;
        public float Interval;
        public float NextTime;
        public Action Run;
    }

    private readonly List<TickTask> _tasks = new List<TickTask>();
    private int _frames;
    private float _fpsSince;

    public void Intialize()
    {
        _tasks.Clear();
        _frames = 0;
        _fpsSince = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Once a frame: counts the frame, then runs the tasks that are due.
    /// </summary>
    public void Update()
    {
        _frames++;
        float now = Time.realtimeSinceStartup;
        foreach (TickTask task in _tasks.ToArray())
        {
            if (now < task.NextTime)
            {
                continue;
            }
            // A task late by more than one interval runs once, not once per missed interval.
            task.NextTime = Math.Max(task.NextTime + task.Interval, now);
            try
            {
                task.Run();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// Sends a ping now and then every PING_INTERVAL seconds. Its Tick is the send time in ms since
    /// start; the reply carries it back and SystemHandler turns it into the round trip ("Game.Ping").
    /// </summary>
    public void AddPingTask()
    {
        AddTask("ping", PING_INTERVAL, () =>
        {
            CSPing ping = new CSPing();
            ping.Tick = (int)(Time.realtimeSinceStartup * 1000);
            NetworkManager.Instance.SendMsgToServer(ping);
        });
    }

    /// <summary>
    /// Every FPS_INTERVAL seconds, notifies "Game.Ftp" with the frames per second since the last
    /// report, rounded to an int.
    /// </summary>
    public void AddFtpTsk()
    {
        _frames = 0;
        _fpsSince = Time.realtimeSinceStartup;
        AddTask("fps", FPS_INTERVAL, () =>
        {
            float now = Time.realtimeSinceStartup;
            float elapsed = now - _fpsSince;
            int fps = elapsed > 0f ? Mathf.RoundToInt(_frames / elapsed) : 0;
            _frames = 0;
            _fpsSince = now;
            AppFacade.SendNotification("Game.Ftp", fps);
        }, FPS_INTERVAL);
    }

    private void AddTask(string name, float interval, Action run, float firstDelay = 0f)
    {
        foreach (TickTask task in _tasks)
        {
            if (task.Name == name)
            {
                return;
            }
        }
        _tasks.Add(new TickTask
        {
            Name = name,
            Interval = interval,
            NextTime = Time.realtimeSinceStartup + firstDelay,
            Run = run,
        });
    }
}
