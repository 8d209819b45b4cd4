namespace com.bribevex
{
    /// <summary>
    /// Game data holder; its tables are the ones ManagerMediator.ConfigManager loaded.
    /// </summary>
    public class DataManager
    {
        public ConfigManager ConfigManager => ManagerMediator.ConfigManager;
    }
}
