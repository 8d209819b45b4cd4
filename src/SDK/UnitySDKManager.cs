using com.bribevex.ChannelSDK;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Root of the SDKs: sets the ad ids.
    /// </summary>
    public class UnitySDKManager : UnitySingletonPersistent<UnitySDKManager>
    {
        public void Init()
        {
            SDKConfig.InitID();
        }

        /// <summary>
        /// No SDK here needs the frame tick.
        /// </summary>
        public void Tick(float deltaTime)
        {
        }

        /// <summary>
        /// No SDK here needs the fixed step.
        /// </summary>
        public void FixedTick(float deltaTime)
        {
        }
    }
}
