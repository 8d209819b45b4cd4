namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Closes every active UI, so the main scene view is what remains, and forgets the way back.
    /// </summary>
    public class ReturnToMainUICommand : UIBaseCommand
    {
        public override void Execute()
        {
            CloseAllUI();
            Model.FullScreenUINames.Clear();
        }
    }
}
