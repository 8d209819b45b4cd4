using System.Collections;
using ChannelSdk;
using com.bribevex.Common;

namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// Calls into the channel SDK.
    /// </summary>
    public static class ChannelSDKInterfaceGlobal
    {
        /// <summary>
        /// Asks the channel SDK for its ('FeiDou') data; ends when the SDK has answered.
        /// </summary>
        public static IEnumerator FeiDouGetData()
        {
            string answer = null;
            ChannelSdkStandIn.RequestData(data => answer = data);
            while (answer == null)
            {
                yield return null;
            }
            LogManager.Log("FeiDouGetData: " + answer);
        }
    }
}
