// Stand-in for the outside channel SDK that answers the game's request for its channel data.
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

namespace ChannelSdk
{
    /// <summary>
    /// Answers a data request on the next frame, as the SDK's callback would, then goes away.
    /// </summary>
    public class ChannelSdkStandIn : MonoBehaviour
    {
        /// <summary>
        /// Calls <paramref name="onData"/> on a later frame with JSON built from the app's package name.
        /// </summary>
        public static void RequestData(Action<string> onData)
        {
            ChannelSdkStandIn sdk = new GameObject("ChannelSdkStandIn").AddComponent<ChannelSdkStandIn>();
            sdk.StartCoroutine(sdk.Answer(onData));
        }

        private IEnumerator Answer(Action<string> onData)
        {
            yield return null;
            string data = JsonConvert.SerializeObject(new { packageName = Application.identifier });
            Destroy(gameObject);
            onData(data);
        }
    }
}
