using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// Starts child contexts and keeps the models they were given.
    /// </summary>
    public static class ContextUtils
    {
        private static readonly List<IContextModel> s_Models = new List<IContextModel>();

        public static IEnumerable<IContextModel> AllModelSingletons
        {
            get { return s_Models; }
        }

        public static void StartContext<TRoot>() where TRoot : MonoBehaviour
        {
            StartContext<TRoot>(null, null);
        }

        /// <summary>
        /// Creates a GameObject with TRoot under parent (its Awake makes the context), keeps the
        /// model and dispatches the context's start signal once.
        /// </summary>
        public static void StartContext<TRoot>(Transform parent, IContextModel model) where TRoot : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(TRoot).Name);
            go.transform.SetParent(parent, false);
            if (model != null && !s_Models.Contains(model))
            {
                s_Models.Add(model);
            }
            ((ILaunchable)go.AddComponent<TRoot>()).Launch();
        }

        public static void TickModel(float deltaTimeInSeconds)
        {
            for (int i = 0; i < s_Models.Count; i++)
            {
                s_Models[i].Tick(deltaTimeInSeconds);
            }
        }
    }
}
