using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// MonoBehaviour singleton: the first Instance access creates a GameObject with T that
    /// survives scene loads. A destroyed instance is created again on the next access.
    /// </summary>
    public class UnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<T>();
                }
                return s_instance;
            }
        }
    }
}
