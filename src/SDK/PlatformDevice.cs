/*
 * Logs the quit request, then asks Unity to close the application with Application.Quit.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Platform services.
    /// </summary>
    public class PlatformDevice : UnitySingletonPersistent<PlatformDevice>
    {
        public void QuitApp()
        {
            LogManager.Log("QuitApp");
            Application.Quit();
        }
    }
}
