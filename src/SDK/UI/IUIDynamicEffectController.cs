namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Handle of an opened dynamic effect.
    /// </summary>
    public interface IUIDynamicEffectController
    {
        /// <summary>
        /// False once the effect has been destroyed.
        /// </summary>
        bool Active { get; }
    }
}
