using System;
using System.IO;
using com.bribevex.Common;
using IFix.Core;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads the InjectFix hot-fix patch shipped in the Resources, if there is one.
    /// </summary>
    public class InjectFix : Singleton<InjectFix>
    {
        public const string PatchResourcePath = "IFix/Assembly-CSharp.patch";

        /// <summary>
        /// Hands the patch to IFix's PatchManager; without a patch, or when it is refused, the game
        /// runs unpatched.
        /// </summary>
        public void Inject()
        {
            TextAsset patch = Resources.Load<TextAsset>(PatchResourcePath);
            if (patch == null)
            {
                LogManager.Log("InjectFix: no patch");
                return;
            }
            try
            {
                PatchManager.Load(new MemoryStream(patch.bytes));
                LogManager.Log("InjectFix: patch loaded");
            }
            catch (Exception ex)
            {
                LogManager.LogError("InjectFix: patch not loaded: ", ex.Message);
            }
        }
    }
}
