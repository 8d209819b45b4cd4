/*
 * Schedules iOS local notifications through Unity's iOS notification services. ResetNotification
 * first cancels everything already scheduled or delivered. Unless AppInfoConfig.IsNextVersion() is
 * true, it then queues five fixed texts for 1, 2, 3, 4 and 6 days from now, with badge numbers 1
 * through 5. The hour-based overload turns an hour of the day into the next future DateTime and
 * passes it to the DateTime overload, which builds and schedules one notification.
 */
using com.bribevex.Common;
using com.bribevex.Common.ConfigManager;
using com.bribevex.ExtendUtil;
using com.bribevex.nativecode;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    public class IOSNotificationManager
    {
        /// <summary>
        /// These texts are public and static, so other code may replace them before
        /// ResetNotification reads them. ResetNotification schedules them in the order 1, 3, 2, 4,
        /// 5.
        /// </summary>
        public static string IOSNotice1 = "手指点一点，轻松消方块，快来放松一下！";
        public static string IOSNotice2 = "这个游戏非常给力啊，高手快来！";
        public static string IOSNotice3 = "有新礼包，等你领取！";
        public static string IOSNotice4 = "好友又升级了，快来和他/她PK>>";
        public static string IOSNotice5 = "这游戏太休闲了，根本没压力！";

        public static void Init()
        {
            
        }

        public static void ResetNotification()
        {
            if (AppInfoConfig.IsNextVersion())
                return;

            // Clearing first keeps repeated calls from stacking duplicate schedules.
            CleanNotification();
            // Each offset keeps the current time of day, so every notification fires at the clock
            // time of this call.
            NotificationMessage(IOSNotice1, System.DateTime.Now.AddDays(1), false, 1); 
            NotificationMessage(IOSNotice3, System.DateTime.Now.AddDays(2), false, 2);
            NotificationMessage(IOSNotice2, System.DateTime.Now.AddDays(3), false, 3);
            NotificationMessage(IOSNotice4, System.DateTime.Now.AddDays(4), false, 4);
            NotificationMessage(IOSNotice5, System.DateTime.Now.AddDays(6), false, 5);
        }

        /// <summary>
        /// Fires at the hour today, or tomorrow when that hour has passed.
        /// </summary>
        public static void NotificationMessage(string message, int hour, bool isRepeatDay)
        {
            // Example: hour 9 at 10:30 gives today at 09:00, which is not later than now, so it
            // moves to tomorrow at 09:00.
            System.DateTime newDate = System.DateTime.Today.AddHours(hour);
            if (newDate <= System.DateTime.Now)
            {
                newDate = newDate.AddDays(1);
            }
            NotificationMessage(message, newDate, isRepeatDay, 1);
        }

        public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay, int showcount)
        {
            UnityEngine.iOS.LocalNotification notification = new UnityEngine.iOS.LocalNotification();
            notification.fireDate = newDate;
            notification.alertBody = message;
            notification.applicationIconBadgeNumber = showcount;
            if (isRepeatDay)
            {
                notification.repeatInterval = UnityEngine.iOS.CalendarUnit.Day;
            }
            UnityEngine.iOS.NotificationServices.ScheduleLocalNotification(notification);
        }

        /// <summary>
        /// Cancels pending notifications and also removes ones already delivered.
        /// </summary>
        private static void CleanNotification()
        {
            UnityEngine.iOS.NotificationServices.CancelAllLocalNotifications();
            UnityEngine.iOS.NotificationServices.ClearLocalNotifications();
        }
    }
}
