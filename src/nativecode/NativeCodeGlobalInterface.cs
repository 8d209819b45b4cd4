using UnityEngine;

namespace com.bribevex.nativecode
{
    /// <summary>
    /// Bridge to the native platform code.
    /// </summary>
    public static class NativeCodeGlobalInterface
    {
        /// <summary>
        /// The installed package name (bundle identifier).
        /// </summary>
        public static string GetPackageName()
        {
            return Application.identifier;
        }
    }
}
