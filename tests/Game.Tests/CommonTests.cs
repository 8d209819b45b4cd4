/*
 * Runs the common managers either alone, by resetting the engine and driving CommonManager's init
 * to its end, or through the full scene started up to Login, then advances engine time so
 * CommonManager ticks them. CaptureLog keeps a single static handler on the engine's log event and
 * swaps it on each capture, so only the latest list grows. Clock tests set server time to just
 * before the midnight that ends the Monday constant and check reset times in milliseconds, and the
 * log test starts a local HttpListener to receive an upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The common managers (task queue, server clocks, daily refresh, red points) and the log file,
    /// with the managers created by CommonManager and ticked by it each frame, as GameRoot does.
    /// </summary>
    public class CommonTests
    {
        // 2024-01-01 was a Monday.
        private static readonly long Monday = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        /// <summary>
        /// One day in milliseconds, 24 * 3600 * 1000.
        /// </summary>
        private const long Day = 86400000;
        /// <summary>
        /// Kept so the next capture can unsubscribe the previous handler before adding its own.
        /// </summary>
        private static Application.LogCallback s_logHandler;

        /// <summary>
        /// One run of the program's common part only, for records: a fresh engine on the data
        /// folder (a new one by default) and the managers created. Returns the log as "Type:line".
        /// </summary>
        internal static List<string> StartManagers(string dataPath = null)
        {
            TestScene.Reset(dataPath);
            // The init coroutine is stepped to its end here, with no frames between its steps.
            var init = Singleton<CommonManager>.Instance.InitAsync();
            while (init.MoveNext())
            {
            }
            // The log is captured only after init, so init's own messages are not in it.
            return CaptureLog();
        }

        private static List<string> CaptureLog()
        {
            var log = new List<string>();
            Application.logMessageReceived -= s_logHandler;
            // Entries read as the log type, a colon and the message, such as an Error line.
            s_logHandler = (condition, stack, type) => log.Add(type + ":" + condition);
            Application.logMessageReceived += s_logHandler;
            return log;
        }

        /// <summary>
        /// The example's scene, started up to Login; GameRoot's UpdateEvent then ticks CommonManager.
        /// </summary>
        private static List<string> StartGame()
        {
            TestScene.Start();
            Assert.True(TestScene.IsActive(UIDefine.Name.Login));
            return CaptureLog();
        }

        [Fact]
        public void TaskQueue_DelaysLoopsTicksAndStopsGroups()
        {
            StartGame();
            var queues = ManagerMediator.TaskQueueManager;
            int delayed = 0, looped = 0, stopped = 0, ended = 0;
            var deltas = new List<float>();
            queues.DelayAction(() => delayed++, 1f);
            // Loops every 0.5 s in group loop, at most three times.
            queues.LoopAction(() => looped++, () => 0.5f, true, "loop", 3);
            // Stopped with its group before it is due, so stopped must stay 0.
            queues.DelayAction(() => stopped++, 0.5f, "stop");
            // Passes each frame's delta to the list until 0.25 s have passed, then calls the end
            // action once.
            queues.TickAction(deltas.Add, () => ended++, 0.25f, "tick");
            queues.StopGroup("stop");

            // Nine 0.1 s frames: the 1 s delay is not due yet, while the tick has ended after
            // three deltas of 0.1, which reach 0.3.
            EngineHost.RunFor(0.9f, 0.1f);
            Assert.Equal(0, delayed);
            Assert.Equal(new[] { 0.1f, 0.1f, 0.1f }, deltas);
            Assert.Equal(1, ended);
            // By 3.9 s the delay has fired once and the loop is held to its count of three, though
            // the time would allow more.
            EngineHost.RunFor(3f, 0.1f);
            Assert.Equal(1, delayed);
            Assert.Equal(3, looped);
            Assert.Equal(0, stopped);

            // The private group table is read by reflection, and ContainsKey invoked on it, to
            // show finished groups are dropped.
            var groups = typeof(TaskQueueManager).GetField("_groupDictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(queues);
            var containsKey = groups.GetType().GetMethod("ContainsKey");
            Assert.False((bool)containsKey.Invoke(groups, new object[] { "tick" }));
            Assert.False((bool)containsKey.Invoke(groups, new object[] { "loop" }));
        }

        [Fact]
        public void ServerClock_IsUnsetUntilSetThenRunsInUtc()
        {
            StartGame();
            var clock = ManagerMediator.SystemTimeManager;
            // int.MaxValue marks a clock that has not been set.
            Assert.Equal(int.MaxValue, clock.ServerTime);
            Assert.False(clock.TryGetTodayResetTime(TimeSpan.Zero, out _));
            // Two seconds before midnight; the centre clock below is separate and stays unset.
            clock.SetServerTime(Monday + Day - 2000);
            Assert.Equal(int.MaxValue, ManagerMediator.CentreServerSystemTimeManager.ServerTime);

            float runTime = clock.GetCurrentRunTimeBySeconds();
            EngineHost.RunFor(1.5f, 0.5f);
            // Three 0.5 s frames move server time from 2000 to 500 ms before midnight.
            Assert.Equal(Monday + Day - 500, clock.ServerTime);
            Assert.Equal(runTime + 1.5f, clock.GetCurrentRunTimeBySeconds(), 3);
            Assert.True(clock.TryGetTodayResetTime(TimeSpan.FromHours(12), out var today));
            Assert.Equal(Monday + Day / 2, today);
            Assert.Equal(Monday + Day / 2, clock.GetLastResetTime(TimeSpan.FromHours(12)));
            // 23:59:59.9 is 86399900 ms into the day and the clock reads 23:59:59.5, so today's
            // reset is still ahead and the last one was the previous day's.
            Assert.Equal(Monday - Day + 86399900, clock.GetLastResetTime(TimeSpan.Parse("23:59:59.9")));
            // From 23:59:59.5 the next 12:00 is twelve hours and half a second away, given as
            // 43200 seconds.
            Assert.Equal(43200, clock.GetCurrentTimeToTargetTime(TimeSpan.FromHours(12)));
            // A reset is needed only when the stored time is before the last reset; the reset time
            // itself does not count.
            Assert.True(clock.NeedReset(TimeSpan.FromHours(12), Monday + Day / 2 - 1));
            Assert.False(clock.NeedReset(TimeSpan.FromHours(12), Monday + Day / 2));
            Assert.True(clock.NeedReset(DayOfWeek.Monday, TimeSpan.Zero, Monday - 1));
            // The last Tuesday reset was six days before Monday, so a time just before Monday is
            // already after it.
            Assert.False(clock.NeedReset(DayOfWeek.Tuesday, TimeSpan.Zero, Monday - 1));
            Assert.True(clock.NeedReset(DayOfWeek.Tuesday, TimeSpan.Zero, Monday - 6 * Day - 1));
        }

        [Fact]
        public void DailyRefresh_FiresOnceAtItsTimeAndGivesTheNextRefresh()
        {
            var log = StartGame();
            var daily = ManagerMediator.DailyRefreshTimeManager;
            var centre = ManagerMediator.CentreServerDailyRefreshTimeManager;
            int fired = 0, centreFired = 0, loggedOut = 0;
            // Before the server time is set no observer is added and an error is logged.
            Assert.Null(daily.AddObserver("00:00:00", () => fired++));
            Assert.Contains(log, line => line.StartsWith("Error:服务器时间未初始化"));

            ManagerMediator.SystemTimeManager.SetServerTime(Monday + Day - 2000);
            ManagerMediator.CentreServerSystemTimeManager.SetServerTime(Monday + Day / 2);
            daily.AddObserver("00:00:01", () => loggedOut++);
            // The observer added before logout never fires, as loggedOut stays 0, so it is
            // re-added after.
            daily.OnHumanLogout();
            string key = daily.AddObserver("00:00:00", () => fired++);
            // Last refreshed a day before Monday, so its 00:00:03 refresh on Monday is already
            // past the centre clock's noon and fires on the next tick.
            string centreKey = centre.AddObserver("00:00:03", () => centreFired++, Monday - Day);
            Assert.Equal(Monday + 3000, centre.GetNextRefreshTime(centreKey));
            Assert.Equal((Monday + 3000) / 1000, centre.GetNextRefreshIntervalTime(centreKey));

            // At 1.9 s the daily midnight, 2 s ahead, has not come, while the overdue centre
            // observer has fired.
            EngineHost.RunFor(1.9f, 0.1f);
            Assert.Equal(0, fired);
            Assert.Equal(1, centreFired);
            EngineHost.RunFor(10f, 0.1f);
            Assert.Equal(1, fired);
            Assert.Equal(1, centreFired);
            Assert.Equal(0, loggedOut);
            long now = ManagerMediator.SystemTimeManager.ServerTime;
            // After midnight the next daily refresh is the following midnight, one more day on.
            Assert.Equal((Monday + 2 * Day - now) / 1000, daily.GetNextRefreshIntervalTime(key));
            Assert.Equal(int.MaxValue, centre.GetNextRefreshTime(centreKey));
            Assert.Equal((Monday + Day + 3000 - ManagerMediator.CentreServerSystemTimeManager.ServerTime) / 1000, centre.GetNextRefreshIntervalTime(centreKey));
        }

        [Fact]
        public void DailyRefresh_WeeklyTimeFiresOnlyOnItsDay()
        {
            StartGame();
            var daily = ManagerMediator.DailyRefreshTimeManager;
            int monday = 0, tuesday = 0;
            // Two seconds before Monday midnight; "1.00:00:00" and "2.00:00:00" name Monday and
            // Tuesday by DayOfWeek number.
            ManagerMediator.SystemTimeManager.SetServerTime(Monday - 2000);
            daily.AddObserver("1.00:00:00", () => monday++);
            daily.AddObserver("2.00:00:00", () => tuesday++);
            EngineHost.RunFor(3f, 0.1f);
            Assert.Equal((1, 0), (monday, tuesday));
        }

        [Fact]
        public void RedPoints_LeafLightsAncestorsAndParentClearsWhenNoChildIsLit()
        {
            TestScene.Reset();
            var log = CaptureLog();
            var redPoints = Singleton<UIRedPointManager>.Instance;
            // Builds 701 with children 702 and 703, and 704 under 702; the arguments are id, child
            // and parent, 0 meaning none, and 701 is listed once per child.
            redPoints.InitRedPoint(701, 702, 0);
            redPoints.InitRedPoint(701, 703, 0);
            redPoints.InitRedPoint(702, 704, 701);
            redPoints.InitRedPoint(703, 0, 701);
            redPoints.InitRedPoint(704, 0, 702);

            redPoints.SetRedPoint(704, true);
            redPoints.SetRedPoint(703, true);
            Assert.True(redPoints.GetShowOrHideRedPointByRedId(702));
            Assert.True(redPoints.GetShowOrHideRedPointByRedId(701));
            redPoints.SetRedPoint(704, false);
            Assert.False(redPoints.GetShowOrHideRedPointByRedId(702));
            // 701 stays lit because its other child, 703, still is.
            Assert.True(redPoints.GetShowOrHideRedPointByRedId(701));
            redPoints.SetRedPoint(703, false);
            Assert.False(redPoints.GetShowOrHideRedPointByRedId(701));
            redPoints.SetRedPoint(704, true);
            // Clearing from 702 clears its child 704 and leaves 701 with no lit child.
            redPoints.SetAllRedPointFalseFromSelfId(702);
            Assert.False(redPoints.GetShowOrHideRedPointByRedId(704));
            Assert.False(redPoints.GetShowOrHideRedPointByRedId(701));

            redPoints.SetRedPoint(799, true);
            Assert.Contains("Error:找不到红点Id = 799", log);
        }

        [Fact]
        public void Log_GoesToConsoleAndFileAndIsUploadedToTheConfiguredAddress()
        {
            // Nothing listens yet: the start's uploads fail, are logged, and Login is still reached.
            var log = StartGame();
            // RunUntil runs frames in real time so the failed upload's result can reach the log.
            RunUntil(() => TestScene.Logs.Exists(line => line.StartsWith("日志上传失败: http://127.0.0.1:8765/upload")));
            // A unique marker lets the test find its own line in the log file and in the uploaded
            // body.
            string marker = Guid.NewGuid().ToString("N");
            // The arguments are joined with no separator, the enum written by its name.
            LogManager.LogError("id ", 3, " ", UIDefine.OpenType.PopUp, " ", marker);
            Assert.Contains("Error:id 3 PopUp " + marker, log);
            Assert.Contains("[Error] id 3 PopUp " + marker, File.ReadAllText(LogManager.LogFilePath));
            Assert.Equal("http://127.0.0.1:8765/upload", ManagerMediator.ConfigManager.ClientConfig.LogUploadUrl);

            using (var listener = new HttpListener())
            {
                // HttpListener prefixes must end with a slash.
                listener.Prefixes.Add("http://127.0.0.1:8765/upload/");
                listener.Start();
                Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();
                // Reads requests until ours, in case another test process uploads at the same time.
                for (string body = ""; !body.Contains(marker);)
                {
                    var request = listener.BeginGetContext(null, null);
                    // The ten second wait makes a missing upload fail the test instead of blocking
                    // it.
                    Assert.True(request.AsyncWaitHandle.WaitOne(10000));
                    var context = listener.EndGetContext(request);
                    body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // Closing the response answers the upload, after which the success line is
                    // expected in the log.
                    context.Response.Close();
                }
                RunUntil(() => log.Exists(line => line.StartsWith("Log:日志上传成功")));
            }
        }

        private static void RunUntil(Func<bool> condition)
        {
            // One frame and a 10 ms sleep per check give background HTTP work time to finish; the
            // test fails after 15 seconds of wall-clock time.
            for (var end = DateTime.Now.AddSeconds(15); !condition(); System.Threading.Thread.Sleep(10))
            {
                Assert.True(DateTime.Now < end);
                EngineHost.RunFrame();
            }
        }
    }
}
