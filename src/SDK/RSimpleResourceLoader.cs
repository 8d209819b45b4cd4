using System;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Loads one asset of type TAsset from the Resources.
    /// </summary>
    public class RSimpleResourceLoader<TLoader, TAsset> : AbstractResourceLoader
        where TLoader : RSimpleResourceLoader<TLoader, TAsset>, new()
        where TAsset : Object
    {
        /// <summary>
        /// Loads path and calls onLoaded(isOK, asset) before returning.
        /// </summary>
        public static TLoader Load(string path, Action<bool, TAsset> onLoaded)
        {
            TLoader loader = new TLoader();
            TAsset asset = Resources.Load<TAsset>(path);
            loader.IsSuccess = asset != null;
            if (!loader.IsSuccess)
            {
                LogManager.LogError("Can not load ", typeof(TAsset).Name, " ", path);
            }
            onLoaded(loader.IsSuccess, asset);
            return loader;
        }

        /// <summary>
        /// The asset went to onLoaded; the loader holds nothing.
        /// </summary>
        protected override void OnRelease()
        {
        }
    }

    public class RMaterialLoader : RSimpleResourceLoader<RMaterialLoader, Material>
    {
    }

    public class RRenderTextureLoader : RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>
    {
    }
}
