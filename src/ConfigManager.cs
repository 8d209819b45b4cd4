using com.bribevex.Common;

namespace com.bribevex
{
    /// <summary>
    /// Holds the config tables loaded from Resources/Config.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Lets ConfigManager.AppInfoConfig.IsNextVersion() reach the one implementation.
        /// </summary>
        public class AppInfoConfig : Common.ConfigManager.AppInfoConfig
        {
        }

        public ServerListConfig ServerListConfig { get; } = new ServerListConfig();

        public UIConfig UIConfig { get; } = new UIConfig();

        public ClientConfig ClientConfig { get; } = new ClientConfig();
    }
}
