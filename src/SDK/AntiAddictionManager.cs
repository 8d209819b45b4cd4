using System;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Anti-addiction play-time state in the saved SystemSetting fields: TodayOnlineTime (seconds
    /// played today), StopTime (when play last stopped, ms) and EndTime (when play must end, ms; 0 = no end).
    /// </summary>
    public class AntiAddictionManager : Singleton<AntiAddictionManager>
    {
        private static long NowMs
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        }

        private static SystemSetting Setting
        {
            get { return ManagerMediator.GameRecord == null ? null : ManagerMediator.GameRecord.System; }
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

        private static bool IsEarlierDay(long timeMs)
        {
            return timeMs > 0 && DateTimeOffset.FromUnixTimeMilliseconds(timeMs).LocalDateTime.Date < DateTime.Now.Date;
        }
    }
}
