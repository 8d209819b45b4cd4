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
        private Action<GameObject> _onViewReady;
        private bool _isLoaded;

        public UIDynamicEffectData(string prefabResourcePath, Transform parent)
        {
            Active = true;
            _loader = RInstancePrefabLoader.Load(prefabResourcePath, true, parent, OnLoaded);
            if (null == _loader)
            {
                OnLoaded(false, null);
            }
        }

        public bool Active { get; private set; }

        /// <summary>
        /// Null until loaded, and when the load failed.
        /// </summary>
        public GameObject ViewGameObject { get; private set; }

        /// <summary>
        /// Calls back with the effect's instance once it is loaded (null if the load failed).
        /// </summary>
        public void Play(Action<GameObject> onViewReady)
        {
            if (!_isLoaded)
            {
                _onViewReady = onViewReady;
                return;
            }
            onViewReady?.Invoke(ViewGameObject);
        }

        public void Destroy()
        {
            Active = false;
            _onViewReady = null;
            if (null != ViewGameObject)
            {
                ViewGameObject.Destroy();
                ViewGameObject = null;
            }
            AbstractResourceLoader.Release(ref _loader);
        }

        private void OnLoaded(bool isOk, GameObject instance)
        {
            if (_isLoaded)
            {
                return;
            }
            _isLoaded = true;
            ViewGameObject = isOk ? instance : null;
            var onViewReady = _onViewReady;
            _onViewReady = null;
            onViewReady?.Invoke(ViewGameObject);
        }
    }
}
