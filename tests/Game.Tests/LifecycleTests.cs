/*
 * Starts or resets the example's scene, sets EngineHost's platform, bundle identifier or resources
 * folder, sends engine messages such as key presses, pause and focus, and then checks the game's
 * answer through the scene log, scheduled local notifications, SDK static fields and the saved
 * record. Pause and focus tests set a mobile platform first, since on the default desktop platform
 * the game ignores them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.bribevex;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using UnityEngine;
using UnityEngine.iOS;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Lifecycle, SDK settings, reminders, hot-fix, channel data, server messages and sound on the example's scene.
    /// </summary>
    public class LifecycleTests
    {
        /// <summary>
        /// Wall-clock milliseconds, the unit of the record's StopTime.
        /// </summary>
        private static long NowMs => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        [Fact]
        public void EscapeKey_QuitsTheAppAndTheQuitIsLoggedOnce()
        {
            TestScene.Start();
            EngineHost.PressKey(KeyCode.Escape);
            // Two frames let the key be read and the quit be carried out.
            EngineHost.RunFrames(2);

            Assert.True(EngineHost.HasQuit);
            Assert.True(GameRoot.IsApplicationQuited);
            // Single shows the quit message is logged once, though both the key and the quit path
            // pass through it.
            Assert.Single(TestScene.Logs, log => log == "OnApplicationQuit!");
        }

        [Fact]
        public void PauseAndFocus_OnMobileFireActiveThenInactive_AndTheBroadcastFollows()
        {
            GameRoot root = TestScene.Start();
            EngineHost.Platform = RuntimePlatform.Android;
            GameObject column = TestScene.UIModel.GuangBoColumn;
            // Hidden first, so the pause can be seen to show it again.
            column.SetActive(false);
            List<string> events = new List<string>();
            root.WhenAppActive += () => events.Add("active");
            root.WhenAppInactive += () => events.Add("inactive");

            // The first pause and focus give one event each and the repeated pair adds none,
            // leaving the column hidden.
            EngineHost.SendApplicationPause(true);
            Assert.True(column.activeSelf);
            EngineHost.SendApplicationFocus(true);
            EngineHost.SendApplicationPause(true);
            EngineHost.SendApplicationFocus(true);

            Assert.Equal(new[] { "active", "inactive" }, events);
            Assert.False(column.activeSelf);
        }

        [Fact]
        public void PauseAndFocus_OnDesktopDoNothing()
        {
            GameRoot root = TestScene.Start();
            int fired = 0;
            root.WhenAppActive += () => fired++;
            EngineHost.SendApplicationPause(true);
            EngineHost.SendApplicationFocus(true);

            Assert.Equal(0, fired);
            Assert.Empty(NotificationServices.scheduledLocalNotifications);
        }

        [Fact]
        public void Focus_QueuesFiveRemindersAndASecondFocusDoesNotAddMore()
        {
            TestScene.Start();
            EngineHost.Platform = RuntimePlatform.IPhonePlayer;
            // Focus twice: the second must not add to the reminders already queued.
            EngineHost.SendApplicationFocus(true);
            EngineHost.SendApplicationFocus(true);

            LocalNotification[] reminders = NotificationServices.scheduledLocalNotifications;
            Assert.Equal(5, reminders.Length);
            // Reminders fall 1, 2, 3, 4 and 6 days ahead, badges counting 1 to 5.
            Assert.Equal(new[] { 1, 2, 3, 4, 6 }, Array.ConvertAll(reminders, n => (int)Math.Round((n.fireDate - DateTime.Now).TotalDays)));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Array.ConvertAll(reminders, n => n.applicationIconBadgeNumber));
            Assert.Equal(IOSNotificationManager.IOSNotice1, reminders[0].alertBody);
        }

        [Fact]
        public void Reminder_AtAnHourFiresTodayOrTomorrowAndRepeatsDaily()
        {
            TestScene.Reset();
            // At hour 23 the next hour wraps to 0, which lies tomorrow.
            int next = (DateTime.Now.Hour + 1) % 24;
            IOSNotificationManager.NotificationMessage("a", next, true);
            // The current hour has already begun, so this one lands tomorrow, without a daily
            // repeat.
            IOSNotificationManager.NotificationMessage("b", DateTime.Now.Hour, false);

            LocalNotification[] reminders = NotificationServices.scheduledLocalNotifications;
            Assert.Equal(DateTime.Today.AddDays(next == 0 ? 1 : 0).AddHours(next), reminders[0].fireDate);
            Assert.Equal(CalendarUnit.Day, reminders[0].repeatInterval);
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(DateTime.Now.Hour), reminders[1].fireDate);
            Assert.NotEqual(CalendarUnit.Day, reminders[1].repeatInterval);
        }

        [Fact]
        public void AntiAddiction_AStopOnAnEarlierDayStartsTodaysOnlineTimeAgain()
        {
            TestScene.Start();
            SystemSetting setting = ManagerMediator.GameRecord.System;
            setting.TodayOnlineTime = 500;
            // A stop time of now is the same day, so Init keeps the online time.
            setting.StopTime = NowMs;
            Singleton<AntiAddictionManager>.Instance.Init();
            Assert.Equal(500, setting.TodayOnlineTime);

            // A stop one day back is an earlier day, so the next focus on Android starts the
            // online time at 0.
            setting.StopTime = NowMs - 24L * 3600 * 1000;
            EngineHost.Platform = RuntimePlatform.Android;
            EngineHost.SendApplicationFocus(true);
            Assert.Equal(0, setting.TodayOnlineTime);
            Assert.Equal(0, new GameRecord().System.TodayOnlineTime);
        }

        [Theory]
        [InlineData("cn.word.idiom.dy", "YOUR_TOPON_APP_ID", "cn.word.idiom.dy30")]
        [InlineData("com.kx.ball2048", "YOUR_TOPON_APP_ID", "com.kx.ball2048")]
        [InlineData("org.unknown.game", null, "org.unknown.game")]
        public void SdkInit_SetsTheAdIdsOfThePackage(string packageName, string appId, string redPackageName)
        {
            TestScene.Reset();
            EngineHost.Identifier = packageName;
            // Cleared so a previous case's ids cannot make this one pass.
            TopOnADManager.mApp_ID = TopOnADManager.mPlacementId_native_all = null;
            UnitySDKManager.Instance.Init();

            Assert.Equal(appId, TopOnADManager.mApp_ID);
            // Known packages get the placeholder ids; an unknown one leaves both null.
            Assert.Equal(appId == null ? null : "YOUR_NATIVE_PLACEMENT_ID", TopOnADManager.mPlacementId_native_all);
            Assert.Contains("IdiomSDKManager.InitID:packageName=" + packageName + ",TopOnADManager.mApp_ID=" + appId, TestScene.Logs);
            Assert.Equal(redPackageName, SDKConfig.GetRedPackageName());
        }

        [Fact]
        public void InjectFix_APatchIsRefusedAndTheGameRunsUnpatched()
        {
            TestScene.Reset();
            // A unique temporary resources folder holding a three-byte patch that Inject must
            // refuse; it is deleted before the checks.
            EngineHost.ResourcesPath = Path.Combine(Path.GetTempPath(), "H7Patch" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(EngineHost.ResourcesPath, "IFix"));
            File.WriteAllBytes(Path.Combine(EngineHost.ResourcesPath, InjectFix.PatchResourcePath + ".bytes"), new byte[] { 1, 2, 3 });
            Singleton<InjectFix>.Instance.Inject();
            Directory.Delete(EngineHost.ResourcesPath, true);

            Assert.Contains(TestScene.Logs, log => log.StartsWith("InjectFix: patch not loaded: "));
            Assert.False(IFix.WrappersManagerImpl.IsPatched(0));
        }

        [Fact]
        public void FeiDouGetData_EndsWhenTheChannelSdkAnswers()
        {
            TestScene.Reset();
            EngineHost.Identifier = "com.kx.ball2048";
            IEnumerator request = ChannelSDKInterfaceGlobal.FeiDouGetData();
            // Stepped twice by hand; only after the frames let the channel SDK answer does the
            // coroutine end.
            Assert.True(request.MoveNext());
            Assert.True(request.MoveNext());
            EngineHost.RunFrames(2);

            Assert.False(request.MoveNext());
            Assert.Contains("FeiDouGetData: {\"packageName\":\"com.kx.ball2048\"}", TestScene.Logs);
        }

        [Fact]
        public void SendCGMessageSignal_ReachesTheGameServerAndRunsTheCallback()
        {
            TestScene.Start();
            int answers = 0;
            Singleton<GameSignalManager>.Instance.ServiceSignalManager.SendCGMessageSignal.Dispatch(
                new SendCGMessageCommand.CommandParam { Message = "CGLogin", ResponseCallback = () => answers++ });
            // Two frames carry the message to the game server and its answer back to the callback.
            EngineHost.RunFrames(2);

            Assert.Contains("GameServer received CGLogin", TestScene.Logs);
            Assert.Equal(1, answers);
        }

        [Fact]
        public void Audio_PlaysClipsAndStopsTheShortOnes()
        {
            TestScene.Start();
            ManagerMediator.GameRecord.System.IsSoundEffectOn = true;
            AudioManager audio = ManagerMediator.AudioManager;
            audio.PlayAudio(AudioId.Close);
            AudioSource source = GameObject.Find("AudioManager").GetComponent<AudioSource>();
            Assert.True(source.isPlaying);

            bool stopped = false;
            // The callback runs at once, since it is checked on the next line with no frame run.
            audio.StopAudio(AudioManager.AudioSetType.Short, () => stopped = true);
            Assert.True(stopped);
            Assert.False(source.isPlaying);

            ManagerMediator.GameRecord.System.IsSoundEffectOn = false;
            // With sound effects off the clip does not start.
            audio.PlayAudio(AudioId.Close);
            Assert.False(source.isPlaying);
        }
    }
}
