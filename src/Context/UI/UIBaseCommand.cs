namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Base of the UI commands; UIContext binds the shared UIModel and UISignalManager.
    /// </summary>
    public abstract class UIBaseCommand : CommandBase
    {
        [Inject]
        public UIModel Model { get; set; }

        [Inject]
        public UISignalManager SignalManager { get; set; }

        /// <summary>
        /// Hides an active UI (UIView.Hide puts it into the cache) and removes it from the active
        /// list. Returns false when the UI is not active.
        /// </summary>
        protected bool CloseUI(UIDefine.Name uiName)
        {
            var uiLoadState = Model.GetActiveUILoadState(uiName);
            if (null == uiLoadState)
            {
                return false;
            }

            Model.ActiveUIViews.Remove(uiLoadState);
            uiLoadState.UIView.Hide();
            return true;
        }

        /// <summary>
        /// Closes every active UI, the top one first.
        /// </summary>
        protected void CloseAllUI()
        {
            for (var i = Model.ActiveUIViews.Count - 1; i >= 0; --i)
            {
                CloseUI(Model.ActiveUIViews[i].UIName);
            }
        }
    }
}
