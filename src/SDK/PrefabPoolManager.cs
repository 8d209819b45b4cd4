using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Keeps loaded prefabs so that each is read once and instantiated many times.
    /// </summary>
    public class PrefabPoolManager
    {
        public enum PrefabPriority
        {
            High,
        }

        private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// An instance of the prefab under parent, or null when the prefab can't be loaded.
        /// </summary>
        public GameObject Instantiate(string prefabResourcePath, Transform parent)
        {
            GameObject prefab;
            if (!_prefabs.TryGetValue(prefabResourcePath, out prefab))
            {
                prefab = Resources.Load<GameObject>(prefabResourcePath);
                if (null == prefab)
                {
                    LogManager.LogError("Can not load prefab ", prefabResourcePath);
                    return null;
                }
                _prefabs.Add(prefabResourcePath, prefab);
            }
            return Object.Instantiate(prefab, parent);
        }
    }
}
