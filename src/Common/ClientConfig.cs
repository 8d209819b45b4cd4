namespace com.bribevex.Common
{
    /// <summary>
    /// Client constants, from Config/ClientConfig.json.
    /// </summary>
    public class ClientConfig
    {
        /// <summary>
        /// Inset of stretched views from a notched screen edge, in UI units.
        /// </summary>
        public float LiuHaiScreenEdgeDistance;

        /// <summary>
        /// Address that HttpManager.UploadLogFiles posts the log files to.
        /// </summary>
        public string LogUploadUrl;

        public ClientConfig()
        {
            JsonUtil.PopulateConfig("ClientConfig", this);
        }
    }
}
