using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Debug component that GameRoot adds to itself; it has no tools in this build.
    /// </summary>
    public class ClientDebug : MonoBehaviour
    {
    }
}
