namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Shows or hides every active UI and lets it take clicks or not.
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
        }
    }
}
