namespace com.bribevex.Common
{
    /// <summary>
    /// Button labels of a message box.
    /// </summary>
    public class TableTemplateMessageBox
    {
        public string CancelText;
        public string ConfirmText;
    }
}
