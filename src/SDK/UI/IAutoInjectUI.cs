namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// A component whose [AutoUIInject] fields AutoUIInjectFactory binds.
    /// </summary>
    public interface IAutoInjectUI
    {
    }
}
