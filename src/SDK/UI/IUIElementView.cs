namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// A view that wraps an existing part of a UI prefab.
    /// </summary>
    public interface IUIElementView
    {
    }
}
