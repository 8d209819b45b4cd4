using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Turns key input into signals.
    /// </summary>
    public class InputDevice : UnitySingletonPersistent<InputDevice>
    {
        /// <summary>
        /// Dispatched in a frame in which Escape (Android's back key) went down.
        /// </summary>
        public Signal OnEscapeSignal { get; } = new Signal();

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnEscapeSignal.Dispatch();
            }
        }
    }
}
