using System;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Anti-addiction play-time check on the saved SystemSetting fields: TodayOnlineTime (seconds
    /// played today), StopTime (when play last stopped, ms) and EndTime (when play must end, ms; 0 = no end).
    /// </summary>
    public class AntiAddictionManager : Singleton<AntiAddictionManager>
    {
        private float _unsavedSeconds;

        private static long NowMs
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        }

        private static SystemSetting Setting
        {
            get { return ManagerMediator.GameRecord == null ? null : ManagerMediator.GameRecord.System; }
        }

        /// <summary>
        /// True once EndTime has passed.
        /// </summary>
        public bool IsPlayTimeOver
        {
            get { return Setting != null && Setting.EndTime > 0 && NowMs >= Setting.EndTime; }
        }

        /// <summary>
        /// Loads the saved state; a stop on an earlier day starts today's online time at 0.
        /// </summary>
        public void Init()
        {
            SystemSetting setting = Setting;
            if (setting == null)
            {
                return;
            }
            if (IsEarlierDay(setting.StopTime))
            {
                setting.TodayOnlineTime = 0;
                setting.StopTime = NowMs;
                ManagerMediator.GameRecord.SaveSystem();
            }
            LogManager.Log("AntiAddiction TodayOnlineTime " + setting.TodayOnlineTime + " EndTime " + setting.EndTime);
        }

        /// <summary>
        /// Counts play time (saved each minute) and ends the game when its time is over.
        /// </summary>
        public void Tick(float deltaTime)
        {
            SystemSetting setting = Setting;
            if (setting == null)
            {
                return;
            }
            _unsavedSeconds += deltaTime;
            if (_unsavedSeconds < 60f && !IsPlayTimeOver)
            {
                return;
            }
            if (IsEarlierDay(setting.StopTime))
            {
                setting.TodayOnlineTime = 0;
            }
            setting.TodayOnlineTime += (int)_unsavedSeconds;
            _unsavedSeconds -= (int)_unsavedSeconds;
            setting.StopTime = NowMs;
            ManagerMediator.GameRecord.SaveSystem();
            if (IsPlayTimeOver)
            {
                LogManager.LogWarning("AntiAddiction: play time is over");
                UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
            }
        }

        private static bool IsEarlierDay(long timeMs)
        {
            return timeMs > 0 && DateTimeOffset.FromUnixTimeMilliseconds(timeMs).LocalDateTime.Date < DateTime.Now.Date;
        }
    }
}
