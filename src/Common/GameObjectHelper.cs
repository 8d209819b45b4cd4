using System;
using com.bribevex.SDK.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.Common
{
    /// <summary>
    /// GameObject helpers, called as extensions or statically.
    /// </summary>
    public static class GameObjectHelper
    {
        /// <summary>
        /// Calls SetActive only when the state changes, so no enable/disable messages are sent
        /// for nothing.
        /// </summary>
        public static void SetActiveSilent(this GameObject go, bool active)
        {
            if (go.activeSelf != active)
                go.SetActive(active);
        }

        public static T TouchComponent<T>(this GameObject go) where T : Component
        {
            var component = go.GetComponent<T>();
            return component != null ? component : go.AddComponent<T>();
        }

        public static GameObject Instantiate(this GameObject original, Transform parent)
        {
            return Object.Instantiate(original, parent);
        }

        /// <summary>
        /// Clones original at a world position and rotation under parent (null = scene root);
        /// a null name keeps the clone's name.
        /// </summary>
        public static GameObject Instantiate(this GameObject original, Transform parent, Vector3 position, Quaternion rotation, string name)
        {
            var go = Object.Instantiate(original, position, rotation, parent);
            if (name != null)
                go.name = name;
            return go;
        }

        public static void Destroy(this GameObject go)
        {
            Object.Destroy(go);
        }

        public static void DestroyImmediate(this GameObject go)
        {
            Object.DestroyImmediate(go);
        }

        public static void SetLayer(this GameObject go, int layer, bool recursive)
        {
            go.layer = layer;
            if (!recursive)
                return;
            foreach (Transform child in go.transform)
                child.gameObject.SetLayer(layer, true);
        }

        /// <summary>
        /// Gets or adds the component of the given type and, for a UI, binds its [AutoUIInject]
        /// fields.
        /// </summary>
        public static object TouchAutoInjectUI(this GameObject go, Type type)
        {
            var component = go.GetComponent(type);
            if (component == null)
                component = go.AddComponent(type);
            if (component is IAutoInjectUI ui)
                AutoUIInjectFactory.Instance.GetUIInject(ui);
            return component;
        }
    }
}
