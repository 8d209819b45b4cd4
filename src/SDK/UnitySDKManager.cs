using com.bribevex.ChannelSDK;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Root of the SDKs: sets the ad ids and drives the play-time check.
    /// </summary>
    public class UnitySDKManager : UnitySingletonPersistent<UnitySDKManager>
    {
        public void Init()
        {
            SDKConfig.InitID();
        }

        public void Tick(float deltaTime)
        {
            Singleton<AntiAddictionManager>.Instance.Tick(deltaTime);
        }

        /// <summary>
        /// No SDK here needs the fixed step.
        /// </summary>
        public void FixedTick(float deltaTime)
        {
        }
    }
}
