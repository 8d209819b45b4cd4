namespace com.bribevex.SDK
{
    /// <summary>
    /// Base of the resource loaders; a released loader drops the assets it holds.
    /// </summary>
    public abstract class AbstractResourceLoader
    {
        public bool IsSuccess { get; protected set; }

        /// <summary>
        /// Releases the loader and clears the caller's variable.
        /// </summary>
        public static void Release<T>(ref T loader) where T : AbstractResourceLoader
        {
            if (loader != null)
            {
                loader.OnRelease();
                loader = null;
            }
        }

        protected abstract void OnRelease();
    }
}
