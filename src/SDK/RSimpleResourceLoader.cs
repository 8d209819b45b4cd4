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
        public TAsset Asset { get; private set; }

        /// <summary>
        /// Loads path and calls onLoaded(isOK, asset) before returning.
        /// </summary>
        public static TLoader Load(string path, Action<bool, TAsset> onLoaded)
        {
            TLoader loader = new TLoader();
            loader.Asset = Resources.Load<TAsset>(path);
            loader.IsSuccess = loader.Asset != null;
            if (!loader.IsSuccess)
            {
                LogManager.LogError("Can not load ", typeof(TAsset).Name, " ", path);
            }
            if (onLoaded != null)
            {
                onLoaded(loader.IsSuccess, loader.Asset);
            }
            return loader;
        }

        protected override void OnRelease()
        {
            Asset = null;
        }
    }

    public class RMaterialLoader : RSimpleResourceLoader<RMaterialLoader, Material>
    {
    }

    public class RRenderTextureLoader : RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>
    {
    }
}
