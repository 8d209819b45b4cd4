namespace com.bribevex.Common.ConfigManager
{
    /// <summary>
    /// App version info from Config/AppInfoConfig.json.
    /// </summary>
    public class AppInfoConfig
    {
        /// <summary>
        /// True in the "next version" (review) build.
        /// </summary>
        public bool NextVersion;

        public static bool IsNextVersion()
        {
            var config = new AppInfoConfig();
            JsonUtil.PopulateConfig("AppInfoConfig", config);
            return config.NextVersion;
        }
    }
}
