using System;
using System.Collections.Generic;

namespace com.bribevex.Table
{
    /// <summary>
    /// The valid times of a TimeSpanOfDayArray, each daily or on one weekday.
    /// </summary>
    public class WeekTimeSpanOfDayArray
    {
        public WeekTimeSpanOfDayArray(TimeSpanOfDayArray timeSpans)
        {
            foreach (var element in timeSpans.Elements)
            {
                if (!element.Valid)
                    continue;
                int day = element.TimeSpan.Days;
                Elements.Add(new WeekTimeSpanOfDayArrayElement
                {
                    IsWeek = day > 0,
                    WeekDay = (DayOfWeek)(day % 7),
                    TimeSpan = element.TimeSpan - TimeSpan.FromDays(day),
                });
            }
        }

        public List<WeekTimeSpanOfDayArrayElement> Elements { get; } = new List<WeekTimeSpanOfDayArrayElement>();
    }

    public class WeekTimeSpanOfDayArrayElement
    {
        /// <summary>
        /// True: only on WeekDay; false: every day.
        /// </summary>
        public bool IsWeek;
        public DayOfWeek WeekDay;
        public TimeSpan TimeSpan;
    }
}
