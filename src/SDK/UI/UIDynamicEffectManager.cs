using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Opens and destroys transient UI effects such as bubbles.
    /// </summary>
    public class UIDynamicEffectManager
    {
        private const string EffectResourcePath = "UI/DynamicEffect";

        /// <summary>
        /// Loads the effect's prefab under parent.
        /// </summary>
        public UIDynamicEffectData Open(UIDynamicEffectName name, Transform parent)
        {
            return new UIDynamicEffectData(PathUtils.CombinePath(EffectResourcePath, name.ToString()), parent);
        }

        public void Destroy(IUIDynamicEffectController controller)
        {
            ((UIDynamicEffectData) controller).Destroy();
        }
    }
}
