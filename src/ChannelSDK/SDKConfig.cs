/*
 * Fills the static ad configuration fields of TopOnADManager from the package name that native
 * code reports, and maps that package name to a related name. InitID reads the package name once
 * and picks the matching case in a switch. Each case writes six fields: app ID, app key and four
 * placement IDs. InitID then logs the outcome at warning level. GetRedPackageName reads the
 * package name again and returns either a renamed value or the name unchanged. Neither method
 * keeps state in this class, so they may be called in any order.
 */
using com.bribevex.nativecode;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// This class holds only static methods and no fields, so every call reads the package name
    /// fresh from native code.
    /// </summary>
    public class SDKConfig
    {
        

        /// <summary>
        /// Writes shared static state in another class. Readers of TopOnADManager's ID fields see
        /// these values only after this call, and a second call for the same package writes
        /// identical values again.
        /// </summary>
        public static void InitID()
        {
            string packageName = NativeCodeGlobalInterface.GetPackageName();
            // Matching uses exact, case-sensitive equality on the whole string. There is no
            // default branch, so an unmatched or null name leaves all six TopOnADManager fields as
            // they were before the call. The log line below still runs in that case.
            switch (packageName)
            {
                // Each case writes the same six fields and stands on its own. To add a package,
                // copy one block and set its six values. A field left out keeps its previous value
                // and nothing reports the omission.
                case "cn.word.idiom":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                 // A suffixed variant needs its own case. It does not fall back to its base name's
                 // case, because the switch matches whole strings.
                 case "cn.word.idiom.dy":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "cn.word.idiom.ios":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "cn.sky.idlegarden":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.dian.and":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                // Package names with unrelated prefixes sit side by side in this switch. Their
                // order does not matter, since at most one case can match a given string.
                case "com.new.idiom":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "cn.word.question":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                // The cases from here cover the ball2048 and square2048 base names and their
                // suffixed variants, and each variant is listed explicitly.
                case "com.kx.ball2048":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.ball2048.ios":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.ball2048.dy":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.ball2048.ks":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.square2048":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                // From this case on, the native banner placement is assigned before the reward
                // video placement. These are independent static assignments, so the order has no
                // effect on the result.
                case "com.kx.square2048.ks":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.square2048.kszn":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.square2048.ylh":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.square2048.ios":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
                case "com.kx.square2048.dy":
                    TopOnADManager.mApp_ID = "YOUR_TOPON_APP_ID";
                    TopOnADManager.mApp_KEY = "YOUR_TOPON_APP_KEY";
                    TopOnADManager.mPlacementId_native_banner_all = "YOUR_NATIVE_BANNER_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_rewardvideo_all = "YOUR_REWARDVIDEO_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";
                    TopOnADManager.mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
                    break;
            }

            // Logs the package name together with the app ID that TopOnADManager now holds. For an
            // unmatched package, the ID shown is whatever was there before this call, so this line
            // shows when a case is missing.
            LogManager.LogWarning("IdiomSDKManager.InitID:packageName=" + packageName
                + ",TopOnADManager.mApp_ID=" + TopOnADManager.mApp_ID);
        }

        /// <summary>
        /// Only one package name is actually renamed. Every other name passes through unchanged,
        /// including null, because the == comparisons below do not throw on null.
        /// </summary>
        public static string GetRedPackageName()
        {
            // The name is read again here rather than reused from InitID, so the result does not
            // depend on InitID having run.
            var packageName = NativeCodeGlobalInterface.GetPackageName();

            // Example: "cn.word.idiom.dy" returns "cn.word.idiom.dy30". "cn.word.idiom" returns
            // itself, and "com.kx.ball2048" reaches the final return and comes back as is.
            if (packageName == "cn.word.idiom.dy")
                return "cn.word.idiom.dy30";
            else if (packageName == "cn.word.idiom")
                return "cn.word.idiom";
            // Reached for every name other than the two handled above.
            return packageName;
        }
    }
}
