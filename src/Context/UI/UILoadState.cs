using com.bribevex.Common;
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// One created UI: its config row, its prefab loader and its view.
    /// </summary>
    public class UILoadState
    {
        public UIDefine.Name UIName { get; set; }

        public UIConfig.UIData UIData { get; set; }

        public RInstancePrefabLoader UIResourceLoader;

        public UIView UIView { get; set; }

        /// <summary>
        /// Destroys the view with its canvas and releases the loader; a state without a view only
        /// releases the loader.
        /// </summary>
        public void DoDispose()
        {
            if (null != UIView)
            {
                UIView.DestroyUI();
                UIView = null;
            }

            AbstractResourceLoader.Release(ref UIResourceLoader);
        }
    }
}
