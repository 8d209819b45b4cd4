/*
 * Schedules delayed, conditional, looping and per-tick callbacks by creating a started TaskQueue
 * with a single task for each request that is not run at once. Create takes a GUID from the shared
 * generator and registers the queue with the ObjectManager base. When a group name is given, it
 * also files the GUID under that name in _groupDictionary. StopGroup destroys every queue filed
 * under a name, and DestroyObjectReally unfiles each queue as it is destroyed, keeping the map in
 * step with live queues. Loops work by scheduling a new queue in the same group after each run, so
 * the group name is the handle for stopping them.
 */
using System;
using UnityEngine;
using com.bribevex.Table;
using System.Collections.Generic;
using IFix;
using IFix.Core;
using Wintellect.PowerCollections;

namespace com.bribevex.Common
{
    public class TaskQueueManager : ObjectManager<TaskQueue>
    {
        public void DelayActionAfterFrames(Action end, string groupName = null)
        {
            // With an IFix patch registered for this id, the patch runs instead and the body is
            // skipped; every method here has this guard.
            if (IFix.WrappersManagerImpl.IsPatched(2147))
            {
                IFix.WrappersManagerImpl.GetPatch(2147).__Gen_Wrap_2(this, end, groupName); 
                return;
            }
            //使用20毫秒模拟一帧
            DelayAction(end, 0.02f, groupName);
        }
        
        [IDTag(0)]
        public void DelayAction(Action end, float delayTimeInSeconds, string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(381))
            {
                IFix.WrappersManagerImpl.GetPatch(381).__Gen_Wrap_75(this, end, delayTimeInSeconds, groupName); 
                return;
            }
            // A delay of zero or less runs end synchronously and creates no queue or group entry.
            if (delayTimeInSeconds <= 0)
            {
                end?.Invoke();
                return;
            }
            var taskQueue = Create(groupName);
            // Task arguments are start, a tick slot that TickAction fills, end, and either a delay
            // in seconds or an end condition.
            taskQueue.AddTaskQueue(new TaskQueue.Task(null, null, end, delayTimeInSeconds));
            taskQueue.Start();
        }

        [IDTag(3)]
        public void DelayAction(Action end, Func<bool> isEnd, string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2148))
            {
                IFix.WrappersManagerImpl.GetPatch(2148).__Gen_Wrap_9(this, end, isEnd, groupName); 
                return;
            }
            // isEnd is tested once here; if it already holds, end runs now, otherwise the
            // condition goes to the queue.
            if (isEnd())
            {
                end?.Invoke();
                return;
            }
            var taskQueue = Create(groupName);
            taskQueue.AddTaskQueue(new TaskQueue.Task(null, null, end, isEnd));
            taskQueue.Start();
        }

        [IDTag(1)]
        public void DelayAction(Action start, Action end, float delayTimeInSeconds, string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(484))
            {
                IFix.WrappersManagerImpl.GetPatch(484).__Gen_Wrap_107(this, start, end, delayTimeInSeconds, groupName); 
                return;
            }
            // Even on the immediate path start runs before end.
            if (delayTimeInSeconds <= 0)
            {
                start?.Invoke();
                end?.Invoke();
                return;
            }
            
            var taskQueue = Create(groupName);
            taskQueue.AddTaskQueue(new TaskQueue.Task(start, null, end, delayTimeInSeconds));
            taskQueue.Start();
        }
        
        [IDTag(2)]
        public TaskQueue DelayAction(Action start, Action end, Func<bool> isEnd, string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(972))
            {
                return IFix.WrappersManagerImpl.GetPatch(972).__Gen_Wrap_159(this, start, end, isEnd, groupName); 
            }
            // Returns null when both callbacks ran immediately, otherwise the started queue.
            if (isEnd())
            {
                start?.Invoke();
                end?.Invoke();
                return null;
            }

            var taskQueue = Create(groupName);
            taskQueue.AddTaskQueue(new TaskQueue.Task(start, null, end, isEnd));
            taskQueue.Start();
            return taskQueue;
        }

        [IDTag(0)]
        public void LoopAction(Action action, float totalTimeInSeconds, bool doActionFirst = true, string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(1451))
            {
                IFix.WrappersManagerImpl.GetPatch(1451).__Gen_Wrap_187(this, action, totalTimeInSeconds, doActionFirst, groupName); 
                return;
            }
            // Only this loop overload rejects a non-positive period; it logs and schedules
            // nothing.
            if (totalTimeInSeconds <= 0)
            {
                LogManager.LogError("循环时间不能小于等于0");
                return;
            }

            if (doActionFirst)
                action();
            var taskQueue = Create(groupName);
            // The queued end callback runs action and re-enters LoopAction with doActionFirst
            // false, creating a fresh queue each period. Since StopGroup ignores null names, a
            // loop with no group cannot be stopped through it.
            taskQueue.AddTaskQueue(null, null, () =>
            {
                action();
                LoopAction(action, totalTimeInSeconds, false, groupName);
            }, null, totalTimeInSeconds);
            taskQueue.Start();
        }

        [IDTag(1)]
        public void LoopAction(Action action, Func<float> getTotalTimeInSeconds, bool doActionFirst = true, string groupName = null, int times = -1)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2149))
            {
                IFix.WrappersManagerImpl.GetPatch(2149).__Gen_Wrap_278(this, action, getTotalTimeInSeconds, doActionFirst, groupName, times); 
                return;
            }
            if (doActionFirst)
            {
                action?.Invoke();
                // times counts remaining runs, with -1 meaning unlimited, and the lambda below
                // decrements the same captured variable. Example: times 2 with doActionFirst true
                // runs once here, leaving 1, then once after the delay, leaving 0, which stops the
                // group, so action runs twice in all.
                if (times != -1 && --times <= 0)
                {
                    // StopGroup ends every queue under the name, not only this loop's.
                    StopGroup(groupName);
                    return;
                }
            }
            var taskQueue = Create(groupName);
            taskQueue.AddTaskQueue(null, null, () =>
            {
                action?.Invoke();
                if (times != -1 && --times <= 0)
                {
                    StopGroup(groupName);
                    return;
                }
                LoopAction(action, getTotalTimeInSeconds, false, groupName, times);
            }, null, getTotalTimeInSeconds());
            taskQueue.Start();
        }

        [IDTag(0)]
        public void TickAction(Action<float> tick, Action end, float totalTimeInSeconds, string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2152))
            {
                IFix.WrappersManagerImpl.GetPatch(2152).__Gen_Wrap_107(this, tick, end, totalTimeInSeconds, groupName); 
                return;
            }
            var taskQueue = Create(groupName);
            // tick fills the second slot and the null condition leaves totalTimeInSeconds in
            // charge of when end runs.
            taskQueue.AddTaskQueue(null, tick, end, null, totalTimeInSeconds);
            taskQueue.Start();
        }
        [IDTag(1)]
        public void TickAction(Action<float> tick, Action end, Func<bool> isEnd, string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2153))
            {
                IFix.WrappersManagerImpl.GetPatch(2153).__Gen_Wrap_205(this, tick, end, isEnd, groupName); 
                return;
            }
            var taskQueue = Create(groupName);
            // Here isEnd, not a duration, decides when end runs.
            taskQueue.AddTaskQueue(null, tick, end, isEnd);
            taskQueue.Start();
        }
        
        [IDTag(1)]
        public TaskQueue Create(string groupName = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(382))
            {
                return IFix.WrappersManagerImpl.GetPatch(382).__Gen_Wrap_73(this, groupName); 
            }
            ulong guid = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.TaskQueue);
            return Create(guid, groupName);
        }
        
        public void StopGroup(string groupName)
        {
            if (IFix.WrappersManagerImpl.IsPatched(379))
            {
                IFix.WrappersManagerImpl.GetPatch(379).__Gen_Wrap_0(this, groupName); 
                return;
            }
            // Null, empty or unknown names are ignored.
            if (string.IsNullOrEmpty(groupName) || !_groupDictionary.ContainsKey(groupName))
                return;
            // The GUIDs are copied first, so removals that DestroyObjectReally makes in
            // _groupDictionary do not touch the collection being walked.
            ulong[] guids = _groupDictionary[groupName].ToArray();
            if (guids == null)
                return;
            for (int i = guids.Length - 1; i >= 0; --i)
                DestroyObject(guids[i]);
            // Removing the name also drops any GUIDs still listed after the destroys.
            _groupDictionary.Remove(groupName);
        }

        protected override void DestroyObjectReally(TaskQueue obj)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2154))
            {
                IFix.WrappersManagerImpl.GetPatch(2154).__Gen_Wrap_0(this, obj); 
                return;
            }
            // The Contains check skips ungrouped queues and GUIDs already removed, as after
            // Destroy clears the map.
            if (!string.IsNullOrEmpty(obj.GroupName) && _groupDictionary.Contains(obj.GroupName, obj.Guid))
                _groupDictionary.Remove(obj.GroupName, obj.Guid);
            base.DestroyObjectReally(obj);
        }
        public override void Destroy()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2156))
            {
                IFix.WrappersManagerImpl.GetPatch(2156).__Gen_Wrap_1(this); 
                return;
            }
            // Because the map is cleared first, DestroyObjectReally calls made during base.Destroy
            // find no group entries to remove.
            _groupDictionary.Clear();
            base.Destroy();
        }
        [IDTag(0)]
        private TaskQueue Create(ulong guid, string groupName)
        {
            if (IFix.WrappersManagerImpl.IsPatched(383))
            {
                return IFix.WrappersManagerImpl.GetPatch(383).__Gen_Wrap_72(this, guid, groupName); 
            }
            TaskQueue taskQueue = new TaskQueue(guid, groupName);
            // The queue is registered with the base ObjectManager before its group entry is
            // recorded.
            Add(taskQueue);
            if (!string.IsNullOrEmpty(groupName))
                _groupDictionary.Add(groupName, taskQueue.Guid);
            return taskQueue;
        }
        /// <summary>
        /// Maps a group name to queue GUIDs; true lets the same GUID appear more than once under a
        /// name.
        /// </summary>
        private readonly MultiDictionary<string, ulong> _groupDictionary = new MultiDictionary<string, ulong>(true);
    }
}
