using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Screen facts read by the UI.
    /// </summary>
    public class ScreenDevice
    {
        /// <summary>
        /// Screens of 2:1 or longer have a notch.
        /// </summary>
        public bool IsNotchInScreen
        {
            get { return Mathf.Max(Screen.width, Screen.height) >= 2 * Mathf.Min(Screen.width, Screen.height); }
        }

        public bool IsLandscape
        {
            get { return Screen.width > Screen.height; }
        }
    }
}
