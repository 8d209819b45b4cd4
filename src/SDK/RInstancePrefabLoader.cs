using System;
using System.Collections;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads a prefab and places one instance of it under a parent.
    /// </summary>
    public class RInstancePrefabLoader : AbstractResourceLoader
    {
        public GameObject InstanceAsset { get; private set; }

        /// <summary>
        /// Loads path and instantiates it under parent, active or not; onLoaded(isOK, instance)
        /// runs before Load returns. isLongTime marks assets kept for long, which here changes nothing.
        /// </summary>
        public static RInstancePrefabLoader Load(string path, bool isInstantiateActive, Transform parent,
            Action<bool, GameObject> onLoaded = null, bool isLongTime = false)
        {
            RInstancePrefabLoader loader = new RInstancePrefabLoader();
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab != null)
            {
                bool wasActive = prefab.activeSelf;
                prefab.SetActive(isInstantiateActive);
                loader.InstanceAsset = Object.Instantiate(prefab, parent);
                prefab.SetActive(wasActive);
                loader.InstanceAsset.name = prefab.name;
                loader.IsSuccess = true;
            }
            else
            {
                LogManager.LogError("Can not load prefab ", path);
            }
            if (onLoaded != null)
            {
                onLoaded(loader.IsSuccess, loader.InstanceAsset);
            }
            return loader;
        }

        /// <summary>
        /// Yields until the load has finished; Load finishes before it returns.
        /// </summary>
        public IEnumerator WaitForCompleteAsync()
        {
            yield break;
        }

        protected override void OnRelease()
        {
            InstanceAsset = null;
        }
    }
}
