using UnityEngine;

namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// The one component of type T in the scene, found on first use.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;

        public static T Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType<T>();
                }
                return s_Instance;
            }
        }
    }
}
