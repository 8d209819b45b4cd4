using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Closes the UI as CloseUICommand does, then prompts that the feature is not open yet.
    /// </summary>
    public class CloseUIAndPromptCommand : UIBaseCommand
    {
        private const int PromptLanguageId = 10001;

        [Inject]
        public UIDefine.Name UIName { get; set; }

        public override void Execute()
        {
            CloseUI(UIName);
            SignalManager.ShowPromptSignal.Dispatch(LanguageManager.ToContent(PromptLanguageId));
        }
    }
}
