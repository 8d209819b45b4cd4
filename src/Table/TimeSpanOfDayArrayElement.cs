using System;

namespace com.bribevex.Table
{
    /// <summary>
    /// One time of day of a table. A TimeSpan with days 1..7 ("d.hh:mm:ss") means that time on
    /// one weekday, Monday..Sunday.
    /// </summary>
    public class TimeSpanOfDayArrayElement
    {
        public TimeSpan TimeSpan;
        public bool Valid;
    }
}
