/*
 * Runs callbacks after a delay: the manager numbers each request and puts it in its single
 * TimelineTask, which turns the relative delay into a time on its own clock and keeps nodes in a
 * priority queue. Each frame, every task's clock advances by deltaTime and at most one due node
 * fires. Cancelled ids sit in a set that is checked only when a node fires, so cancelling after
 * firing has no effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace WELRARIO.Timeline
{
    public class TimelineManager : SingletonMono<TimelineManager>
    {
        /// <summary>
        /// Must run before AddTask, which indexes taskList[0]; calling it again replaces the task
        /// and drops everything pending.
        /// </summary>
        public void Init() {
            this.taskList = new List<TimelineTask>();
            this.taskList.Add(new TimelineTask());
            DontDestroyOnLoad(this.gameObject);
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            foreach (var task in this.taskList)
            {
                task.Update(UnityEngine.Time.deltaTime);
            }
        }

        public int AddTask(float time, Action action) {
            // Ids start at 1, so nodes from the id-less TimelineNode constructor, which get id 0,
            // are never cancelled by an id that AddTask returned.
            taskId += 1;
            this.taskList[0].AddTask(taskId, time, action);
            return taskId;
        }

        public void CancelTask(int id) {
            this.canceledTasks.Add(id);
        }
        int taskId = 0;
        List<TimelineTask> taskList = new List<TimelineTask>();

        public HashSet<int> canceledTasks = new HashSet<int>();

    }

    public class TimelineNode {

        public int id;
        public float time;
        public Action action;

        public TimelineNode(float _time, Action _action) {
            this.id = 0;
            this.time = _time;
            this.action = _action;
        }

        public TimelineNode(int _id, float _time, Action _action)
        {
            this.id = _id;
            this.time = _time;
            this.action = _action;
        }
    }

    public class TimelineNodeCmp : IComparer<TimelineNode>
    {
        public int Compare(TimelineNode a, TimelineNode b)
        {
            // Same reverse ordering as TelegramCmp: the earlier time compares greater.
            if (a.time < b.time)
            {
                return 1;
            }
            else if (a.time > b.time)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    public class TimelineTask : ITimelineTask
    {
        public void Init() {
            this.taskQueue = new PriorityQueue<TimelineNode>(new TimelineNodeCmp());
            this.livingTime = 0;
            this.nextTargetTime = float.PositiveInfinity;
        }

        //时间戳，为相对时间(即相对现在过了多久)
        public void AddTask(float time, Action action) {
            TimelineNode node = new TimelineNode(this.livingTime + time, action);
            this.taskQueue.Push(node);
            this.UpdateTargetTime();
        }

        public void AddTask(int id, float time, Action action) {
            TimelineNode node = new TimelineNode(id, this.livingTime + time, action);
            this.taskQueue.Push(node);
            this.UpdateTargetTime();
        }

        public void UpdateTargetTime() {
            TimelineNode timelineNode = this.taskQueue.Top();
            if (timelineNode != null)
            {
                this.nextTargetTime = timelineNode.time;
            }
            else
            {
                this.nextTargetTime = float.PositiveInfinity;
            }
        }
        PriorityQueue<TimelineNode> taskQueue = new PriorityQueue<TimelineNode>(new TimelineNodeCmp());
        float nextTargetTime = float.PositiveInfinity;
        float livingTime;

        /// <summary>
        /// Pops only one node per call, so two nodes due in the same frame fire on consecutive
        /// frames; a cancelled node is still removed.
        /// </summary>
        public void Invoke() {
            if (this.taskQueue.Count > 0)
            {
                var t = this.taskQueue.Pop();
                if (!TimelineManager.Instance.canceledTasks.Contains(t.id))
                {
                    t.action.Invoke();
                }
                UpdateTargetTime();
            }
        }

        /// <summary>
        /// Example: a delay of 0.5 added at clock 0 with frames of 0.25 gives 0.25, then 0.5, which
        /// is not greater, so it fires on the third frame at 0.75.
        /// </summary>
        public void Update(float t)
        {
            this.livingTime += t;
            if (this.livingTime > this.nextTargetTime)
            {
                this.Invoke();
            }
        }
    }
}
