/*
 * Exposes the game's shared managers as static properties that any code reads directly, with no
 * instance to pass around. The setters are internal, so only code in this assembly can assign
 * them; until then each property is null, which is why AntiAddictionManager checks GameRecord
 * before reading its settings.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;

namespace com.bribevex
{
    /// <summary>
    /// The one static access point to the game's managers. CommonManager.InitAsync creates them.
    /// </summary>
    public static class ManagerMediator
    {
        /// <summary>
        /// DataManager forwards its own ConfigManager to this property on every read, so it sees
        /// whatever value is set here at that moment.
        /// </summary>
        public static ConfigManager ConfigManager { get; internal set; }
        public static DataManager DataManager { get; internal set; }
        public static GameRecord GameRecord { get; internal set; }
        public static SystemTimeManager SystemTimeManager { get; internal set; }
        public static CentreServerSystemTimeManager CentreServerSystemTimeManager { get; internal set; }
        public static TaskQueueManager TaskQueueManager { get; internal set; }
        public static GuidGenerator GuidGenerator { get; internal set; }
        public static DailyRefreshTimeManager DailyRefreshTimeManager { get; internal set; }
        public static CentreServerDailyRefreshTimeManager CentreServerDailyRefreshTimeManager { get; internal set; }
        public static AudioManager AudioManager { get; internal set; }
        public static UIDynamicEffectManager UIDynamicEffectManager { get; internal set; }
        public static ActorObjectManager ActorObjectManager { get; internal set; }
        public static ScreenDevice ScreenDevice { get; internal set; }
        public static PrefabPoolManager UIModelPreloadedPrefabPoolManager { get; internal set; }
    }
}
