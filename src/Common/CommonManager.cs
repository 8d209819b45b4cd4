using System.Collections;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Creates the common managers behind ManagerMediator and ticks the ones that run per frame.
    /// </summary>
    public class CommonManager : Singleton<CommonManager>
    {
        public HttpManager HttpManager { get; } = new HttpManager();

        /// <summary>
        /// Loads the config tables first, then creates every manager, so that the managers can
        /// read the tables. Each call starts the managers afresh.
        /// </summary>
        public IEnumerator InitAsync()
        {
            ManagerMediator.ConfigManager = new com.bribevex.ConfigManager();
            ManagerMediator.DataManager = new DataManager();
            yield return null;
            ManagerMediator.GuidGenerator = new GuidGenerator();
            ManagerMediator.GameRecord = new GameRecord();
            ManagerMediator.SystemTimeManager = new SystemTimeManager();
            ManagerMediator.CentreServerSystemTimeManager = new CentreServerSystemTimeManager();
            ManagerMediator.TaskQueueManager = new TaskQueueManager();
            ManagerMediator.DailyRefreshTimeManager = new DailyRefreshTimeManager();
            ManagerMediator.CentreServerDailyRefreshTimeManager = new CentreServerDailyRefreshTimeManager();
            ManagerMediator.AudioManager = new AudioManager();
            ManagerMediator.UIDynamicEffectManager = new UIDynamicEffectManager();
            ManagerMediator.ActorObjectManager = new ActorObjectManager();
            ManagerMediator.ScreenDevice = new ScreenDevice();
            ManagerMediator.UIModelPreloadedPrefabPoolManager = new PrefabPoolManager();
            ManagerMediator.DailyRefreshTimeManager.OnLoadTable();
            ManagerMediator.CentreServerDailyRefreshTimeManager.OnLoadTable();
        }

        public void Tick(float deltaTime)
        {
            ManagerMediator.TaskQueueManager.Tick(deltaTime);
            ManagerMediator.DailyRefreshTimeManager.Tick();
            ManagerMediator.CentreServerDailyRefreshTimeManager.Tick();
        }
    }
}
