using System;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Game-server clock in UTC milliseconds since 1970. It is not set (int.MaxValue) until the
    /// server's time arrives through SetServerTime; then it runs on with the engine's real time.
    /// Times of day are UTC.
    /// </summary>
    public class SystemTimeManager
    {
        private const long DayMs = 24 * 60 * 60 * 1000L;
        private long _serverTimeAtSet = int.MaxValue;
        private float _realTimeAtSet;

        public long ServerTime
        {
            get
            {
                if (_serverTimeAtSet == int.MaxValue)
                    return int.MaxValue;
                return _serverTimeAtSet + (long)((Time.realtimeSinceStartup - _realTimeAtSet) * 1000);
            }
        }

        /// <summary>
        /// Sets the clock from the server's answer (the login's answer in the game).
        /// </summary>
        public void SetServerTime(long serverTimeMs)
        {
            _serverTimeAtSet = serverTimeMs;
            _realTimeAtSet = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// True when the latest occurrence of timeOfDay at or before now is later than
        /// lastRefreshTime.
        /// </summary>
        public bool NeedReset(TimeSpan timeOfDay, long lastRefreshTime)
        {
            return GetLastResetTime(ServerTime, timeOfDay) > lastRefreshTime;
        }

        /// <summary>
        /// The weekly form: the latest occurrence of timeOfDay on weekDay.
        /// </summary>
        public bool NeedReset(DayOfWeek weekDay, TimeSpan timeOfDay, long lastRefreshTime)
        {
            long now = ServerTime;
            long today = now - now % DayMs;
            // 1970-01-01 was a Thursday.
            long daysBack = ((today / DayMs + (int)DayOfWeek.Thursday) % 7 - (int)weekDay + 7) % 7;
            long resetTime = today - daysBack * DayMs + (long)timeOfDay.TotalMilliseconds;
            if (resetTime > now)
                resetTime -= 7 * DayMs;
            return resetTime > lastRefreshTime;
        }

        /// <summary>
        /// Today's occurrence of timeOfDay; false while the clock is not set.
        /// </summary>
        public bool TryGetTodayResetTime(TimeSpan timeOfDay, out long resetTime)
        {
            long now = ServerTime;
            resetTime = now - now % DayMs + (long)timeOfDay.TotalMilliseconds;
            return now != int.MaxValue;
        }

        /// <summary>
        /// The latest occurrence of timeOfDay at or before now, in ms.
        /// </summary>
        public long GetLastResetTime(TimeSpan timeOfDay)
        {
            return GetLastResetTime(ServerTime, timeOfDay);
        }

        /// <summary>
        /// Whole seconds until the next occurrence of timeOfDay after now.
        /// </summary>
        public long GetCurrentTimeToTargetTime(TimeSpan timeOfDay)
        {
            long now = ServerTime;
            return (GetLastResetTime(now, timeOfDay) + DayMs - now) / 1000;
        }

        /// <summary>
        /// Seconds since the program started.
        /// </summary>
        public float GetCurrentRunTimeBySeconds()
        {
            return Time.realtimeSinceStartup;
        }

        private static long GetLastResetTime(long now, TimeSpan timeOfDay)
        {
            long resetTime = now - now % DayMs + (long)timeOfDay.TotalMilliseconds;
            return resetTime > now ? resetTime - DayMs : resetTime;
        }
    }
}
