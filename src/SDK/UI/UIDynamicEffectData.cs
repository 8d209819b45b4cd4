using System;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// One opened dynamic effect: its prefab instance under the parent given to Open.
    /// </summary>
    public class UIDynamicEffectData : IUIDynamicEffectController
    {
        private RInstancePrefabLoader _loader;

        public UIDynamicEffectData(string prefabResourcePath, Transform parent)
        {
            Active = true;
            _loader = RInstancePrefabLoader.Load(prefabResourcePath, true, parent);
        }

        public bool Active { get; private set; }

        /// <summary>
        /// Calls back with the effect's instance (null if its prefab failed to load).
        /// </summary>
        public void Play(Action<GameObject> onViewReady)
        {
            onViewReady(_loader.InstanceAsset);
        }

        public void Destroy()
        {
            Active = false;
            if (null != _loader.InstanceAsset)
            {
                _loader.InstanceAsset.Destroy();
            }
            AbstractResourceLoader.Release(ref _loader);
        }
    }
}
