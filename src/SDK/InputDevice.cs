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
        private readonly Signal _onEscapeSignal = new Signal();

        /// <summary>
        /// Dispatched in a frame in which Escape (Android's back key) went down.
        /// </summary>
        public Signal OnEscapeSignal
        {
            get { return _onEscapeSignal; }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _onEscapeSignal.Dispatch();
            }
        }
    }
}
