/*
 * Runs the novice tutorial as a chain of steps defined in config. InitNewBieTask sets the progress
 * state. StartNewBieTask loads a step by id from ConfigManager. MoveToNextNewBieStep exits the
 * current task, follows the step's NextId or an explicit id, fires any callbacks queued for that
 * id, and executes the task whose NewBieEnum matches the step's Target string. Task objects are
 * created once by reflection, one per NewBieEnum, and reused for every step of that kind.
 * NewbieHandler applies the server's completion reply to UserProxy and broadcasts NewBie.End.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FishRun;
using UnityEngine;
using Config;

namespace FishRun
{
    public class NewBieController : Singleton<NewBieController>
    {
        private NewbieProcess newbieProcess;
        private NewBieConfig _config;
        private INewbieTask _curTask;
        /// <summary>
        /// One task object per NewBieEnum, filled by InitTasks; a later type reporting the same
        /// enum replaces the earlier one.
        /// </summary>
        private Dictionary<NewBieEnum, INewbieTask> _newbietasks = new Dictionary<NewBieEnum, INewbieTask>();
        /// <summary>
        /// Holds the active Target task's CompleteTarget while that step runs; that task's Exit
        /// sets it back to null.
        /// </summary>
        public Action<NewBieTarget, object> TargetCompleteCallback;

        /// <summary>
        /// Night duration in seconds for each day phase, filled by SetNewbieNightTime; a phase with
        /// no entry falls back to 5 seconds in GetNewbieNightTime.
        /// </summary>
        Dictionary<DayStatus, float> _nightTime = new Dictionary<DayStatus, float>();

        /// <summary>
        /// The task table is built once, at construction.
        /// </summary>
        protected NewBieController()
        {
            InitTasks();
        }

        public NewBieConfig CurConfig
        {
            get
            {
                return _config;
            }
        }

        public NewBieTarget Target { get; set; }

        public bool StartNight { get; set; }

        public float NewbieGameTime { get; set; }

        #region public interface

        /// <summary>
        /// Sets progress to start for a new player and to already otherwise, and clears the current
        /// target and night flag; _config and _curTask are left as they were.
        /// </summary>
        public void InitNewBieTask(bool isNewbie)
        {

            if (isNewbie)
            {
                newbieProcess = NewbieProcess.start;
            }
            else
            {
                newbieProcess = NewbieProcess.already;
            }
            Target = NewBieTarget.None;
            StartNight = false;
        }

        /// <summary>
        /// True for every NewbieProcess value from start through free in enum declaration order, so
        /// the result depends on how that enum orders its members.
        /// </summary>
        public bool IsInNewbieProcess()
        {
            return newbieProcess >= NewbieProcess.start && newbieProcess <= NewbieProcess.free;
        }

        public void SetNewbieFreeStep()
        {
            newbieProcess = NewbieProcess.freeStep;
        }

        public bool IsNewbieFreeStep()
        {
            return newbieProcess == NewbieProcess.freeStep;
        }

        public float GetNewbieNightTime(DayStatus dayStatus)
        {
            if (_nightTime.ContainsKey(dayStatus))
            {
                return _nightTime[dayStatus];
            }
            return 5f;
        }

        /// <summary>
        /// Takes millisecond values in the order noon, dusk, night, morning and stores them as
        /// seconds; for example 3000 becomes 3f for Noon. A list shorter than four leaves the table
        /// unchanged, and entries past the fourth are ignored.
        /// </summary>
        public void SetNewbieNightTime(List<int> times)
        {
            if (times.Count < 4)
            {
                return;
            }

            float time = (float)times[0] / 1000;

            _nightTime[DayStatus.Noon] = time;
            time = (float)times[1] / 1000;
            _nightTime[DayStatus.Dusk] = time;
            time = (float)times[2] / 1000;
            _nightTime[DayStatus.Night] = time;
            time = (float)times[3] / 1000;
            _nightTime[DayStatus.Morning] = time;
        }

        /// <summary>
        /// Only acts while progress is start; unlike MoveToNextNewBieStep it neither exits a
        /// previous task nor fires delayed callbacks.
        /// </summary>
        public void StartNewBieTask(int taskId)
        {
            if (newbieProcess != NewbieProcess.start)
            {
                return;
            }
            _config = GetNewbieConfig(taskId);
            _curTask = GetTask(GetNewBieEnum(_config.Target));
            if (_curTask != null)
            {
                _curTask.Execute(_config);
            }
        }

        /// <summary>
        /// An id of 0 follows the first NextId of the current step. The old task exits before
        /// _config is replaced, and callbacks queued under the new id run before the new task
        /// executes.
        /// </summary>
        public void MoveToNextNewBieStep(int id = 0)
        {
            if (_curTask != null)
            {
                _curTask.Exit();
            }
            if (id == 0)
            {
                id = _config.NextId[0];
            }
            _config = GetNewbieConfig(id);

            // On a missing config, _curTask still refers to the task that just exited.
            if (_config == null)
            {
                Debug.LogError("获取NewbieConfig 为 null,是否为任务系统已经结束，");
                return;
            }

            InvokeDelayTask(_config.Id);
            _curTask = GetTask(GetNewBieEnum(_config.Target));
            if (_curTask != null)
            {
                _curTask.Execute(_config);
            }
        }

        #endregion

        #region private interface
        private NewBieConfig GetNewbieConfig(int id)
        {
            return Singleton<ConfigManager>.Instance.GetNewBieConfigByID(id);
        }
        /// <summary>
        /// Instantiates, with its parameterless constructor, each type in the executing assembly
        /// that implements INewbieTask; the Count check turns repeated calls into no-ops.
        /// </summary>
        private void InitTasks()
        {
            if (_newbietasks.Count > 0)
            {
                return;
            }

            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (var type in types)
            {
                if (type.GetInterface("INewbieTask") == typeof(INewbieTask))
                {
                    object obj = Activator.CreateInstance(type);
                    INewbieTask task = obj as INewbieTask;
                    if (task != null)
                    {
                        _newbietasks[task.type] = task;
                    }
                }
            }
        }

        private INewbieTask GetTask(NewBieEnum type)
        {
            if (_newbietasks.ContainsKey(type) && _newbietasks[type] != null)
            {
                return _newbietasks[type];
            }
            return null;
        }
        private int _delayTaskID;
        private Action _delayTaskCallback;
        /// <summary>
        /// Callbacks keyed by step id, run by InvokeDelayTask when the controller enters that step.
        /// </summary>
        private Dictionary<int, List<Action>> _delayTasks = new Dictionary<int, List<Action>>();

        /// <summary>
        /// Null callbacks are dropped; several callbacks for one id run in the order they were
        /// added.
        /// </summary>
        public void AddDelayTask(int id, Action callback)
        {
            if (callback == null)
            {
                return;
            }
            if (_delayTasks.ContainsKey(id))
            {
                _delayTasks[id].Add(callback);
            }
            else
            {
                List<Action> _taskList = new List<Action>();
                _taskList.Add(callback);
                _delayTasks.Add(id, _taskList);
            }
        }

        /// <summary>
        /// The list is removed after running, so each queued callback fires at most once.
        /// </summary>
        private void InvokeDelayTask(int id)
        {
            if (_delayTasks.ContainsKey(id))
            {
                for (int i = 0; i < _delayTasks[id].Count; i++)
                {
                    _delayTasks[id][i].Invoke();
                }

                _delayTasks.Remove(id);
            }
        }

        /// <summary>
        /// Marks progress as end locally before any reply, then sends the completion message to the
        /// server.
        /// </summary>
        public void SendCompleteNewbie()
        {
            newbieProcess = NewbieProcess.end;
            Singleton<Framework.Network.NetworkManager>.Instance.SendMsgToServer(new AutoGen.CSCompleteNovice
            {
                IsComplete = true
            });
        }

        /// <summary>
        /// Maps a config Target string to NewBieEnum by exact member name; an unknown name makes
        /// Enum.Parse throw ArgumentException.
        /// </summary>
        public static NewBieEnum GetNewBieEnum(string type)
        {
            return (NewBieEnum)Enum.Parse(typeof(NewBieEnum), type);
        }
        #endregion
    }

    public class NewbieHandler : HandlerBase
    {
        protected override void RegisterMessages()
        {
            RegisterMessage(42, OnCompleteNovice);
        }

        /// <summary>
        /// Handles message 42: UserProxy.IsNewbie becomes the inverse of the server's IsComplete,
        /// and NewBie.End is broadcast with IsComplete even when no UserProxy is registered.
        /// </summary>
        private void OnCompleteNovice(Framework.IMessage obj)
        {
            var message = obj as Framework.Message.MessageElement;
            var rsp = message.GetMessageBody() as AutoGen.SCCompleteNovice;
            var user = AppFacade.RetrieveProxy<UserProxy>();
            if (user != null)
            {
                user.IsNewbie = !rsp.IsComplete;
            }
            AppFacade.SendNotification("NewBie.End", rsp.IsComplete);
        }
    }
}
