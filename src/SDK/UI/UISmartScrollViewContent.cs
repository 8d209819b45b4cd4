namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// List content that can grow after Init.
    /// </summary>
    public class UISmartScrollViewContent : UIScrollViewContent
    {
        /// <summary>
        /// Appends elements for the next addDataCount data indexes.
        /// </summary>
        public void AddElements(int addDataCount)
        {
            AddContentElements(addDataCount);
        }
    }
}
