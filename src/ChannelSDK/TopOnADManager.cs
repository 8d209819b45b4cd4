namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// TopOn ad ids of the installed package; SDKConfig.InitID sets them.
    /// </summary>
    public static class TopOnADManager
    {
        public static string mApp_ID;
        public static string mApp_KEY;
        public static string mPlacementId_rewardvideo_all;
        public static string mPlacementId_native_banner_all;
        public static string mPlacementId_interstitial_all;
        public static string mPlacementId_native_all;
    }
}
