namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Closes an active UI; a UI that is not active is left alone.
    /// </summary>
    public class CloseUICommand : UIBaseCommand
    {
        [Inject]
        public UIDefine.Name UIName { get; set; }

        public override void Execute()
        {
            CloseUI(UIName);
        }
    }
}
