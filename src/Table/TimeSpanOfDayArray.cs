using System.Collections.Generic;

namespace com.bribevex.Table
{
    /// <summary>
    /// A list of times of day.
    /// </summary>
    public class TimeSpanOfDayArray
    {
        public TimeSpanOfDayArray(List<TimeSpanOfDayArrayElement> elements)
        {
            Elements = elements;
        }

        public List<TimeSpanOfDayArrayElement> Elements { get; }
    }
}
