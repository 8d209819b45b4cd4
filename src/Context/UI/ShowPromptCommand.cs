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
            Model.TopNotice.InitUiInfo(Content);
        }
    }
}
