using System.Collections;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// Records which root started the app and runs coroutines on a host that survives scene loads.
    /// </summary>
    public static class ContextEntranceUtils
    {
        private class CoroutineHost : MonoBehaviour
        {
        }

        private static CoroutineHost s_Host;

        public static Entrance Entrance { get; set; }

        public static MonoBehaviour EntranceRoot { get; set; }

        public static void StaticStartCoroutine(IEnumerator routine)
        {
            if (s_Host == null)
            {
                GameObject go = new GameObject("ContextEntranceCoroutineHost");
                Object.DontDestroyOnLoad(go);
                s_Host = go.AddComponent<CoroutineHost>();
            }
            s_Host.StartCoroutine(routine);
        }
    }
}
