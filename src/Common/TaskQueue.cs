using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Runs its tasks one after another once started. TaskQueueManager ticks it and destroys it
    /// after its last task has ended.
    /// </summary>
    public class TaskQueue : IManagedObject
    {
        /// <summary>
        /// One step: start when it begins, tick(deltaTime) each frame while it runs, then end when
        /// its time has passed or, if it has one, when isEnd() returns true.
        /// </summary>
        public class Task
        {
            private readonly Action _start;
            private readonly Action<float> _tick;
            private readonly Action _end;
            private readonly Func<bool> _isEnd;
            private readonly float _timeInSeconds;
            private float _elapsed;

            public Task(Action start, Action<float> tick, Action end, float timeInSeconds)
            {
                _start = start;
                _tick = tick;
                _end = end;
                _timeInSeconds = timeInSeconds;
            }

            public Task(Action start, Action<float> tick, Action end, Func<bool> isEnd)
                : this(start, tick, end, 0f)
            {
                _isEnd = isEnd;
            }

            internal void Begin()
            {
                _start?.Invoke();
            }

            /// <summary>
            /// Returns true once the task has ended (end has been called).
            /// </summary>
            internal bool Tick(float deltaTime)
            {
                _elapsed += deltaTime;
                _tick?.Invoke(deltaTime);
                if (_isEnd != null ? !_isEnd() : _elapsed < _timeInSeconds)
                    return false;
                _end?.Invoke();
                return true;
            }
        }

        private readonly Queue<Task> _tasks = new Queue<Task>();

        public TaskQueue(ulong guid, string groupName)
        {
            Guid = guid;
            GroupName = groupName;
        }

        public ulong Guid { get; }

        public string GroupName { get; }

        public void AddTaskQueue(Task task)
        {
            _tasks.Enqueue(task);
        }

        /// <summary>
        /// A null isEnd makes a task that ends after timeInSeconds.
        /// </summary>
        public void AddTaskQueue(Action start, Action<float> tick, Action end, Func<bool> isEnd, float timeInSeconds = 0)
        {
            AddTaskQueue(isEnd != null ? new Task(start, tick, end, isEnd) : new Task(start, tick, end, timeInSeconds));
        }

        /// <summary>
        /// Begins the first task now; ticking starts with the next frame.
        /// </summary>
        public void Start()
        {
            if (_tasks.Count > 0)
                _tasks.Peek().Begin();
        }

        /// <summary>
        /// Returns false after the last task has ended.
        /// </summary>
        public bool Tick(float deltaTime)
        {
            if (_tasks.Count > 0 && _tasks.Peek().Tick(deltaTime))
            {
                _tasks.Dequeue();
                if (_tasks.Count > 0)
                    _tasks.Peek().Begin();
            }
            return _tasks.Count > 0;
        }
    }
}
