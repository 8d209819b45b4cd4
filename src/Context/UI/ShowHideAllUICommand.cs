namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Shows or hides every active and cached UI and lets it take clicks or not.
    /// </summary>
    public class ShowHideAllUICommand : UIBaseCommand
    {
        [Inject]
        public bool IsShow { get; set; }

        public override void Execute()
        {
            foreach (var uiLoadState in Model.ActiveUIViews)
            {
                uiLoadState.UIView.IsVisible = IsShow;
                uiLoadState.UIView.IsBlocksRaycasts = IsShow;
            }
            foreach (var cachedUIView in Model.CachedUIViewDict.Values)
            {
                cachedUIView.UILoadState.UIView.IsVisible = IsShow;
                cachedUIView.UILoadState.UIView.IsBlocksRaycasts = IsShow;
            }
        }
    }
}
