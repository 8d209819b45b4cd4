using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Shows the text in the top notice (UIModel.TopNotice).
    /// </summary>
    public class ShowPromptCommand : UIBaseCommand
    {
        [Inject]
        public string Content { get; set; }

        public override void Execute()
        {
            var topNotice = Model.TopNotice;
            if (null == topNotice)
            {
                LogManager.LogError("No top notice to show ", Content);
                return;
            }
            topNotice.InitUiInfo(Content);
        }
    }
}
