namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Closes every active UI, then drops the cached UIs that must not outlive the scene.
    /// </summary>
    public class CloseAllUIBeforeChangeSceneCommand : UIBaseCommand
    {
        public override void Execute()
        {
            CloseAllUI();
            Model.DestroyAllCachedUIViews();
        }
    }
}
