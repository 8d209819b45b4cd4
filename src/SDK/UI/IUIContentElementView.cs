namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// An element view that fills a scroll content with elements.
    /// </summary>
    public interface IUIContentElementView
    {
    }
}
