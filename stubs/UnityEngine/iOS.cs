// Stand-in for the Unity engine's UnityEngine.iOS local notifications: kept in lists as a device would; nothing is shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.iOS
{
    public enum CalendarUnit
    {
        Day = 16,
    }

    public sealed class LocalNotification
    {
        public DateTime fireDate { get; set; }
        public string alertBody { get; set; }
        public int applicationIconBadgeNumber { get; set; }
        public CalendarUnit repeatInterval { get; set; }
    }

    /// <summary>Scheduled notifications are delivered (moved to the received list) once their fire date has passed.</summary>
    public static class NotificationServices
    {
        static readonly List<LocalNotification> s_scheduled = new List<LocalNotification>();
        static readonly List<LocalNotification> s_received = new List<LocalNotification>();

        public static LocalNotification[] scheduledLocalNotifications
        {
            get
            {
                Deliver();
                return s_scheduled.ToArray();
            }
        }

        public static void ScheduleLocalNotification(LocalNotification notification) => s_scheduled.Add(notification);
        public static void CancelAllLocalNotifications() => s_scheduled.Clear();
        public static void ClearLocalNotifications() => s_received.Clear();

        static void Deliver()
        {
            foreach (var n in s_scheduled.Where(n => n.repeatInterval == 0 && n.fireDate <= DateTime.Now).ToArray())
            {
                s_scheduled.Remove(n);
                s_received.Add(n);
            }
        }

        internal static void Clear()
        {
            s_scheduled.Clear();
            s_received.Clear();
        }
    }
}
